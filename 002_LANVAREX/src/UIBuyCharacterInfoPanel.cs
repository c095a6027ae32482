/*
 * Fills a character info panel with the current character's name and level, the equipped weapon,
 * armor and skill card, and one row of damage, health, mana and critical values for each stat
 * source. OnEnable hides the panel, registers it with LobbyController and runs the inventory-flush
 * command with UpdateEquipingEquipmentInfo as its argument. UpdateEquipingEquipmentInfo writes
 * every label and then passes SubPanelComplete to the sub-panel controller. SubPanelComplete makes
 * the panel visible and hides the loading panel.
 */
using UnityEngine;

public class UIBuyCharacterInfoPanel : UIPanelBase {

    public UILabel characterLevel, characterName;
    public GameObject closeButton;
    public UISprite equipingWeapon, equipingWeaponGrade, equipingWeaponStarGrade;
    public UILabel equipingWeaponLevel, equipingWeaponName;
    public UISprite equipingArmor, equipingArmorGrade, equipingArmorStarGrade;
    public UILabel equipingArmorLevel, equipingArmorName;
    public UISprite equipingSkillCard, equipingSkillCardGrade, equipingSkillCardStarGrade;
    public UILabel equipingSkillCardLevel, equipingSkillCardName;
    public UILabel[] InfoLabel;
    public UISubPanelController uiSubPanelController;

    protected override void PopupClose(GameObject go)
    {
    }

	private void OnEnable()
	{
		// Registers this panel with LobbyController every time it is enabled.
		Singleton<LobbyController>.instance.SetCharacterInfoPanel(this);

        // Stays transparent until SubPanelComplete sets alpha back to 1, so the labels are never
        // seen while they are being filled.
        gameObject.GetComponent<UIPanel>().alpha = 0f;
        // The slot name labels get fixed text here; they are not among the labels passed to the
        // NGUIHelper calls below.
        UnitySingleton<DataManager>.instance.SetText(equipingWeaponName, 13000228);
        UnitySingleton<DataManager>.instance.SetText(equipingArmorName, 13000229);
        UnitySingleton<DataManager>.instance.SetText(equipingSkillCardName, 13000230);
        // UpdateEquipingEquipmentInfo is passed as the command's argument rather than called
        // directly here.
        Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyPanelInventoryListFlush, UpdateEquipingEquipmentInfo);
	}

    public override void Init()
    {
        base.Init();
        // Init only wires the close button; the labels are refreshed in OnEnable instead, so they
        // update each time the panel is shown.
        UIEventListener.Get(closeButton).onClick = Close;
    }

    public void UpdateEquipingEquipmentInfo()
    {
        NetworkPacketProtocol.CUserCharList temp = UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(
    Singleton<PlayerAccountManager>.instance.GETCharacterID);

        // The name uses the same character ID from PlayerAccountManager that was used above to
        // fetch the level record.
        characterName.text = UnitySingleton<NetworkTableHelper>.instance.GetCharacterHanName(Singleton<PlayerAccountManager>.instance.GETCharacterID);
        // For example, level 12 shows as "Lv 12".
        characterLevel.text = string.Format("Lv {0}", temp.level);
        // A slot counts as equipped only when its index is neither "0" nor empty; otherwise
        // NGUIHelper shows the given placeholder icon. Armor and the skill card use the same test.
        if (temp.weapon_idx != "0" && temp.weapon_idx != string.Empty)
        {
            Singleton<NGUIHelper>.instance.EquipmentEquip(LANVAREX.InventoryType.WEAPON, ref equipingWeapon, ref equipingWeaponGrade, ref equipingWeaponStarGrade, ref equipingWeaponLevel);
        }
        else
        {
            Singleton<NGUIHelper>.instance.EquipmentNoEquip("icon_mini_weapon", ref equipingWeapon, ref equipingWeaponGrade, ref equipingWeaponStarGrade, ref equipingWeaponLevel);
        }

        if (temp.armor_idx != "0" && temp.armor_idx != string.Empty)
        {
            Singleton<NGUIHelper>.instance.EquipmentEquip(LANVAREX.InventoryType.ARMOR, ref equipingArmor, ref equipingArmorGrade, ref equipingArmorStarGrade, ref equipingArmorLevel);
        }
        else
        {
            Singleton<NGUIHelper>.instance.EquipmentNoEquip("icon_mini_defense", ref equipingArmor, ref equipingArmorGrade, ref equipingArmorStarGrade, ref equipingArmorLevel);
        }

        if (temp.card_idx != "0" && temp.card_idx != string.Empty)
        {
            Singleton<NGUIHelper>.instance.EquipmentEquip(LANVAREX.InventoryType.CARD, ref equipingSkillCard, ref equipingSkillCardGrade, ref equipingSkillCardStarGrade, ref equipingSkillCardLevel);
        }
        else
        {
            Singleton<NGUIHelper>.instance.EquipmentNoEquip("icon_mini_card", ref equipingSkillCard, ref equipingSkillCardGrade, ref equipingSkillCardStarGrade, ref equipingSkillCardLevel);
        }

        // Base and total stats come from PlayerAccountManager; the weapon, armor, skill card, pet
        // and element each supply their own row from EquipItemManager.
        LANVAREX.PCStat pcStatus = Singleton<PlayerAccountManager>.instance.GetPlayerBaseStatus;
        LANVAREX.PCStat allPcStatus = Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus;
        LANVAREX.TableWeapon weaponInfo = UnitySingleton<EquipItemManager>.instance.GetEquipingWeapon();
        LANVAREX.TableArmor armorInfo = UnitySingleton<EquipItemManager>.instance.GetEquipingArmor();
        LANVAREX.TableSkillCard skillCard = UnitySingleton<EquipItemManager>.instance.GetEquipingSkillCard();
        LANVAREX.PetStatInfo petInfo = UnitySingleton<EquipItemManager>.instance.GetPetInfo();
		LANVAREX.ElementStatInfo elementInfo = UnitySingleton<EquipItemManager>.instance.GetElementStatInfo();

        // All values are read into locals first; each stat row below formats one source's damage,
        // health, mana and critical.
        int allDamage1 = allPcStatus.damage1;
        int allHealth = allPcStatus.health;
        int allMana = allPcStatus.mana;
        int allCri = allPcStatus.Critical;

        int pcDamage1 = pcStatus.damage1;
        int pcHealth = pcStatus.health;
        int pcMana = pcStatus.mana;
        int pcCri = pcStatus.Critical;

        int wepdamage1 = weaponInfo.damage1;
        int wepHealth = weaponInfo.health;
        int wepMana = weaponInfo.mana;
        int wepCri = weaponInfo.chritical;

        int armdamage1 = armorInfo.damage1;
        int armHealth = armorInfo.health;
        int armMana = armorInfo.mana;
        int armArmor = 0;
        // The armor row's fourth value is its armour value only when status_Type is "11", and 0
        // otherwise; the other rows show critical in that place.
        if (armorInfo.status_Type == "11")
            armArmor = (int)armorInfo.armour_Value;
        else
            armArmor = 0;

        int skilldamage1 = skillCard.damage1;
        int skillHealth = skillCard.health;
        int skillMana = skillCard.mana;
        int skillCri = skillCard.critical;

        int eledamage1 = elementInfo.attack;
        int eleHealth = elementInfo.health;
        int eleMana = elementInfo.mana;
        int eleCri = elementInfo.chritical;

        int petdamage1 = petInfo.Damage1;
        int petHealth = petInfo.Health;
        int petMana = petInfo.Mana;
        int petCri = petInfo.Critical;

        //Title
        InfoLabel[0].text = UnitySingleton<DataManager>.instance.GetText(26);
        // InfoLabel needs at least 15 entries, with titles and stat rows in the order written
        // below. Every stat row uses text 27 as a format with four values. MakePixelPerfect
        // resizes each label to fit its new text.
        InfoLabel[0].MakePixelPerfect();
        
        //연무대 추정공격력
        InfoLabel[1].text = string.Format(UnitySingleton<DataManager>.instance.GetText(27), allDamage1, allHealth, allMana, allCri);
        InfoLabel[1].MakePixelPerfect();

        //Title
        InfoLabel[2].text = UnitySingleton<DataManager>.instance.GetText(28);
        InfoLabel[2].MakePixelPerfect();

        //Title
        InfoLabel[3].text = UnitySingleton<DataManager>.instance.GetText(29);
        InfoLabel[3].MakePixelPerfect();

        //기본치
        InfoLabel[4].text = string.Format(UnitySingleton<DataManager>.instance.GetText(27), pcDamage1, pcHealth, pcMana, pcCri);
        InfoLabel[4].MakePixelPerfect();

        //Title
        InfoLabel[5].text = UnitySingleton<DataManager>.instance.GetText(30);
        InfoLabel[5].MakePixelPerfect();

        //무기
        InfoLabel[6].text = string.Format(UnitySingleton<DataManager>.instance.GetText(27), wepdamage1, wepHealth, wepMana, wepCri);
        InfoLabel[6].MakePixelPerfect();

        //Title
        InfoLabel[7].text = UnitySingleton<DataManager>.instance.GetText(31);
        InfoLabel[7].MakePixelPerfect();

        //방어구
        InfoLabel[8].text = string.Format(UnitySingleton<DataManager>.instance.GetText(27), armdamage1, armHealth, armMana, armArmor);
        InfoLabel[8].MakePixelPerfect();

        //Title
        InfoLabel[9].text = UnitySingleton<DataManager>.instance.GetText(32);
        InfoLabel[9].MakePixelPerfect();

        //스킬
        InfoLabel[10].text = string.Format(UnitySingleton<DataManager>.instance.GetText(27), skilldamage1, skillHealth, skillMana, skillCri);
        InfoLabel[10].MakePixelPerfect();

        //Title
        InfoLabel[11].text = UnitySingleton<DataManager>.instance.GetText(33);
        InfoLabel[11].MakePixelPerfect();

        //엘리먼트
        InfoLabel[12].text = string.Format(UnitySingleton<DataManager>.instance.GetText(27), eledamage1, eleHealth, eleMana, eleCri);
        InfoLabel[12].MakePixelPerfect();

        //Title
        InfoLabel[13].text = UnitySingleton<DataManager>.instance.GetText(15000075);
        InfoLabel[13].MakePixelPerfect();

        //펫
        InfoLabel[14].text = string.Format(UnitySingleton<DataManager>.instance.GetText(27), petdamage1, petHealth, petMana, petCri);
        InfoLabel[14].MakePixelPerfect();

        uiSubPanelController.ExternalSetPanelOne();
        uiSubPanelController.ExternalSetPanel(SubPanelComplete);
    }

    private void SubPanelComplete()
    {
        // This is the only place where the panel becomes visible again and the loading panel
        // closes.
        gameObject.GetComponent<UIPanel>().alpha = 1f;
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
    }

    private void Close(GameObject go)
    {
        // Closing goes through AnimationEndSuccess rather than PopupClose, which is empty in this
        // class.
        AnimationEndSuccess();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
