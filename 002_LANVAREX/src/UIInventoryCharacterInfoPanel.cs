/*
 * Shows a summary of the character in use in the inventory: name and level, an experience slider,
 * three equipped slots, and attack, HP and SP totals. OnEnable registers the panel with
 * LobbyController, fills its fixed labels through DataManager.SetText and then calls
 * UpdateCharacterInfo. UpdateCharacterInfo reads the character from NetworkTableHelper, draws each
 * slot through NGUIHelper and ends by sending the character model command with the stored weapon
 * index. Init wires the info button's click handler.
 */
using UnityEngine;
using LANVAREX;

public class UIInventoryCharacterInfoPanel : UIPanelBase
{
    private const string playAttackAni = "PlayAttackAni";    

    public UILabel characterName;
    public UISlider currentExp;
    public UIButton characterResultInfoButton;

    public UISprite equipingWeapon;
    public UISprite equipingWeaponGrade;
    public UISprite equipingWeaponStarGrade;
    public UILabel equipingWeaponLevel;

    public UISprite equipingArmor;
    public UISprite equipingArmorGrade;
    public UISprite equipingArmorStarGrade;
    public UILabel equipingArmorLevel;

    public UISprite equipingSkillCard;
    public UISprite equipingSkillCardGrade;
    public UISprite equipingSkillCardStarGrade;
    public UILabel equipingSkillCardLevel;

    public UILabel resultAttack;
    public UILabel resultHp;
    public UILabel resultSp;

    public GameObject characters;

    /// <summary>
    /// UpdateCharacterInfo sets this to the equipped weapon index, or to null when no weapon is
    /// equipped.
    /// </summary>
    private string weaponIdx;
    public GameObject characterInfoButton;

    public UILabel labelAttack;
    public UILabel labelHealth;
    public UILabel labelSp;

    public UILabel characterInfoButtonName;

    public UILabel weaponLabel;
    public UILabel armorLabel;
    public UILabel skillLabel;

    /// <summary>
    /// Runs on every enable, so the panel is redrawn each time it is shown; registration happens
    /// before the refresh.
    /// </summary>
    private void OnEnable()
    {
        Singleton<LobbyController>.instance.SetInventoryCharacterInfoPanel(this);
        UnitySingleton<DataManager>.instance.SetText(labelAttack, 13000231);
        UnitySingleton<DataManager>.instance.SetText(labelHealth, 13000232);
        UnitySingleton<DataManager>.instance.SetText(labelSp, 13000233);
        UnitySingleton<DataManager>.instance.SetText(characterInfoButtonName, 13001321);
        UnitySingleton<DataManager>.instance.SetText(weaponLabel, 13000228);
        UnitySingleton<DataManager>.instance.SetText(armorLabel, 13000229);
        UnitySingleton<DataManager>.instance.SetText(skillLabel, 13000230);

        UpdateCharacterInfo();
    }

    public override void Init()
    {
        base.Init();
        // Assigning onClick replaces any earlier handler instead of adding one, so running Init
        // twice still gives one handler per click.
        UIEventListener.Get(characterInfoButton).onClick = CharacterInfo;
    }

    /// <summary>
    /// charInfo feeds the name and the slots, while the experience lookups fetch the character in
    /// use again for its char_id.
    /// </summary>
    public void UpdateCharacterInfo()
    {
        NetworkPacketProtocol.CUserCharList charInfo = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter();
        characterName.text = string.Format("Lv {0} {1}", charInfo.level, UnitySingleton<NetworkTableHelper>.instance.GetCharacterHanName(charInfo.char_id));

		// The level is converted to int for the two DataManager experience lookups.
		int level = System.Convert.ToInt32(charInfo.level);

        float fComulativeExperience =  UnitySingleton<DataManager>.instance.GETPCCumulativeExp(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id, level );
        float fNextExperience =  UnitySingleton<DataManager>.instance.GETPCNextExp(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id, level );
        // Worked example: cumulative 1000, character exp 900 and next 300 give fPlayExperience
        // 100, fPlayerLeaveExp 200 and a slider value of 200/300, about 0.67.
        float fPlayExperience = ( fComulativeExperience - Singleton<PlayerAccountManager>.instance.GETCharacterExp );
        float fPlayerLeaveExp = (fNextExperience - fPlayExperience);

		// Float division does not throw: a next value of 0 yields Infinity or NaN, and that value
		// goes straight into the slider.
		float percent = fPlayerLeaveExp/fNextExperience;  

        currentExp.value =  percent;

        // 무기 장착
        if (charInfo.weapon_idx != "0" && charInfo.weapon_idx != string.Empty)
        {
            // Only "0" and the empty string count as empty; any other index draws the slot from
            // WEAPON equipment.
            Singleton<NGUIHelper>.instance.EquipmentEquip(InventoryType.WEAPON, ref equipingWeapon, ref equipingWeaponGrade, ref equipingWeaponStarGrade, ref equipingWeaponLevel);
            weaponIdx = charInfo.weapon_idx;
        }
        else
        {
            Singleton<NGUIHelper>.instance.EquipmentNoEquip("icon_mini_weapon", ref equipingWeapon, ref equipingWeaponGrade, ref equipingWeaponStarGrade, ref equipingWeaponLevel);
            // Cleared so the model command below gets null instead of an index left over from an
            // earlier refresh.
            weaponIdx = null;
        }

        // 갑옷 장착
        if (charInfo.armor_idx != "0" && charInfo.armor_idx != string.Empty)
        {
            // While the tutorial-clear value reads 0, equipped armor is shown only after the Act04
            // armor-equip save point is set; until then the slot looks empty.
            if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
            {
                if(UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(TutorialKey.Act04_TutorialLobbyArmorEquipComplete))
                {
                    Singleton<NGUIHelper>.instance.EquipmentEquip(InventoryType.ARMOR, ref equipingArmor, ref equipingArmorGrade, ref equipingArmorStarGrade, ref equipingArmorLevel);
                }
                else
                {
                    Singleton<NGUIHelper>.instance.EquipmentNoEquip("icon_mini_defense", ref equipingArmor, ref equipingArmorGrade, ref equipingArmorStarGrade, ref equipingArmorLevel);                    
                }
            }
            else
            {
                // Once that value is not 0, the armor slot depends on armor_idx alone.
                Singleton<NGUIHelper>.instance.EquipmentEquip(InventoryType.ARMOR, ref equipingArmor, ref equipingArmorGrade, ref equipingArmorStarGrade, ref equipingArmorLevel);
            }            
        }
        else
        {
            Singleton<NGUIHelper>.instance.EquipmentNoEquip("icon_mini_defense", ref equipingArmor, ref equipingArmorGrade, ref equipingArmorStarGrade, ref equipingArmorLevel);
        }

        // 카드 장착
        if (charInfo.card_idx != "0" && charInfo.card_idx != string.Empty)
        {
            // Uses the same empty test as the weapon, but the card's index is not stored.
            Singleton<NGUIHelper>.instance.EquipmentEquip(InventoryType.CARD, ref equipingSkillCard, ref equipingSkillCardGrade, ref equipingSkillCardStarGrade, ref equipingSkillCardLevel);
        }
        else
        {
            Singleton<NGUIHelper>.instance.EquipmentNoEquip("icon_mini_card", ref equipingSkillCard, ref equipingSkillCardGrade, ref equipingSkillCardStarGrade, ref equipingSkillCardLevel);
        }

        // 캐릭터 스탯 계산
        PCStat pcStat = Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus;
        // Each stat is looked up by the enum's int value and shown as its ToString text.
        string resultAttacks = pcStat.GetValue((int)PAPCStatType.ATTACK).ToString();
        string resultHps = pcStat.GetValue((int)PAPCStatType.HP).ToString();
        string restultSps = pcStat.GetValue((int)PAPCStatType.SP).ToString();
        SetStat(resultAttacks, resultHps, restultSps);

        // Always called with true here, so the character model command runs on every refresh.
        CharacterActivate(true, weaponIdx);
    }
    
    private void SetStat(string attack, string hp, string sp)
    {
        resultAttack.text = attack;
        resultHp.text = hp;
        resultSp.text = sp;
    }

    /// <summary>
    /// Inside this method the weaponIdx parameter hides the field of the same name.
    /// </summary>
    private void CharacterActivate(bool isActivate, string weaponIdx)
    {
        if(isActivate)
        {
            // Sends the characters object, the position (-290, 0, 0), the run state and the weapon
            // index to the characterEquipmentChange command.
            Singleton<CommandManager>.instance.Excute(
            UICharacterControllPanel.characterEquipmentChange,
            characters,
            Vector3.right * -290.0f + Vector3.up * 0.0f,
            (CharacterLobbyState.STATE_RUN),
            weaponIdx
            );    
        }
        
        // Runs whether or not isActivate is true; a null result, or one that is not a GameObject,
        // is skipped.
        GameObject expOb = Singleton<CommandManager>.instance.Excute<GameObject>(UILobbyExpController.expControllerActivate) as GameObject;
        if(expOb != null)
		{
			expOb.SetActive(false);
		}
    }

    private void CharacterInfo(GameObject go)
    {
        // Returns early while the character info panel is active, so a second click does not show
        // it again.
        bool isResult = UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.CHARACTERINFO_PANEL);
        if (isResult)
        {
            return;
        }

        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.CHARACTERINFO_PANEL, false);
    }

    public override void Awake_Init()
    {
        base.Awake_Init();
    }
}
