/*
 * Builds the player's full stat block and stores it in PlayerAccountManager. UpdateEquipInfo
 * starts from the base status and passes a PCStat through a fixed chain of steps, each taking and
 * returning it: equipped weapon, armor and skill card, the armor's special effect, an element
 * bonus, a boost and the active pet. AddArmorEffect also fills manager fields for sprint time,
 * rush count and money and score multipliers, so those hold current values only after
 * UpdateEquipInfo has run. Equipped items come from the used character's inventory slots in
 * NetworkTableHelper and tables in DataManager. In Experience mode only a preset weapon is used.
 */
using LANVAREX;
using NetworkPacketProtocol;
using System;
using UnityEngine;

public class EquipItemManager : UnitySingleton<EquipItemManager>
{
	/// <summary>
	/// Extra sprint time from the equipped armor. AddArmorEffect sets it to 0 unless the armor's
	/// effect is AddSprintTime.
	/// </summary>
	public float AddSprintTime;

	public int StartRushCount;

	/// <summary>
	/// Money multiplier, where 1 means no change. AddArmorEffect resets it to 1 on each
	/// recalculation. AwakeInit leaves this field and the score field at their initial values.
	/// </summary>
	public float MoreGetMoneyPercent = 1f;

	public float MoreGetSocrePercent = 1f;

	public int GETEquipCount
	{
		get
		{
			return 3;
		}
	}

	protected override void AwakeInit()
	{
		base.AwakeInit();
		this.AddSprintTime = 0f;
		this.StartRushCount = 0;
	}

	protected override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// The order matters because later steps work on earlier results. For example, suppose health
	/// is 1000 after equipment and the armor has IncreaseHPTimes 1.2: armor gives 1200, a Fire
	/// element gives 1320, an ADS boost adds 132 for 1452, and a pet with 50 health gives 1502.
	/// Moving the pet step earlier would let the percentage steps scale pet health too.
	/// </summary>
	public void UpdateEquipInfo(StatusCalcType statCalcType = StatusCalcType.Current)
	{
		PCStat getPlayerBaseStatus = Singleton<PlayerAccountManager>.instance.GetPlayerBaseStatus;
		getPlayerBaseStatus = this.SetWeaponStatus(getPlayerBaseStatus);
		getPlayerBaseStatus = this.SetArmorStatus(getPlayerBaseStatus);
		getPlayerBaseStatus = this.SetSkillCardStatus(getPlayerBaseStatus);
		getPlayerBaseStatus = this.AddArmorEffect(getPlayerBaseStatus);
		getPlayerBaseStatus = this.SetElementsEffect(getPlayerBaseStatus);
		getPlayerBaseStatus = this.SetBoostStat(getPlayerBaseStatus);
		getPlayerBaseStatus = this.SetPetStat(getPlayerBaseStatus);
		Singleton<PlayerAccountManager>.instance.SetPlayerStatus(statCalcType, getPlayerBaseStatus);
	}

	private PCStat SetWeaponStatus(PCStat pcStat)
	{
		// An id of 0 marks an empty slot, so nothing is added. The getter runs its full inventory
		// and table lookup on each call.
		if (this.GetEquipingWeapon().id != 0)
		{
			pcStat += this.GetEquipingWeapon();
		}
		return pcStat;
	}

	private PCStat SetArmorStatus(PCStat pcStat)
	{
		if (this.GetEquipingArmor().id != 0)
		{
			pcStat += this.GetEquipingArmor();
		}
		return pcStat;
	}

	private PCStat SetSkillCardStatus(PCStat pcStat)
	{
		if (this.GetEquipingSkillCard().id != 0)
		{
			pcStat += this.GetEquipingSkillCard();
		}
		return pcStat;
	}

	private PCStat AddArmorEffect(PCStat pcStat)
	{
		TableArmor equipingArmor = this.GetEquipingArmor();
		this.AddSprintTime = 0f;
		this.StartRushCount = 0;
		this.MoreGetMoneyPercent = 1f;
		this.MoreGetSocrePercent = 1f;
		if (equipingArmor.id == 0)
		{
			return pcStat;
		}
		// status_Type is converted to an int and cast to the effect enum. A value that matches no
		// case leaves pcStat unchanged, while the manager fields keep the defaults just set.
		EquippedArmorEffect EquipingStatus = (EquippedArmorEffect)Convert.ToInt32(equipingArmor.status_Type);
		float ThePercentage = equipingArmor.armour_Value;
		switch (EquipingStatus)
		{
		case EquippedArmorEffect.IncreaseHPTimes:
			// This multiplies the total after weapon, armor and skill card, truncating the result.
			// For example, 800 × 1.5 gives 1200.
			pcStat.health = (int)(pcStat.health * ThePercentage);
			break;
		case EquippedArmorEffect.IncreaseAttackTimes:
			pcStat.damage1 = (int)(pcStat.damage1 * ThePercentage);
			pcStat.specialDamage = (int)(pcStat.specialDamage * ThePercentage);
			break;
		case EquippedArmorEffect.FiveSeconds_RecoverySP:
			pcStat.RecoverySP = ThePercentage;
			break;
		// This and the sprint, money and score effects write to fields on this manager, not to
		// pcStat. They are reset to their defaults at the start of this method and then set here.
		case EquippedArmorEffect.StartRushCount:
			this.StartRushCount = (int)ThePercentage;
			break;
		case EquippedArmorEffect.EnemyReceiveDecreaseDamagePercent:
			// The table value is a percentage, turned here into a damage factor. For example, 20
			// gives 1 − 0.2 = 0.8. The Boss, Hurdle and Barricade cases below do the same.
			pcStat.EnemyReceiveDecreaseDamagePercent = 1f - ThePercentage * 0.01f;
			break;
		case EquippedArmorEffect.IncreaseHPandSP:
			pcStat.health += (int)ThePercentage;
			pcStat.mana += (int)ThePercentage;
			break;
		case EquippedArmorEffect.BossGiveDamageIncreaseTimes:
			pcStat.BossGiveAddDamagePercent = ThePercentage;
			break;
		case EquippedArmorEffect.BossReceiveDecreaseDamagePercent:
			pcStat.BossReceiveDecreaseDamagePercent = 1f - ThePercentage * 0.01f;
			break;
		case EquippedArmorEffect.AddSprintTime:
			this.AddSprintTime = ThePercentage;
			break;
		case EquippedArmorEffect.GetMoneyIncrease:
			this.MoreGetMoneyPercent = ThePercentage;
			break;
		case EquippedArmorEffect.IncreaseCritical:
			pcStat.Critical += (int)ThePercentage;
			break;
		case EquippedArmorEffect.GetScoreIncrease:
			this.MoreGetSocrePercent = ThePercentage;
			break;
		case EquippedArmorEffect.HurdleReceiveDecreaseDamagePercent:
			pcStat.HurdleReceiveDecreaseDamagePercent = 1f - ThePercentage * 0.01f;
			break;
		case EquippedArmorEffect.BarricadeReceiveDecreaseDamagePercent:
			pcStat.BarricadeReceiveDecreaseDamagePercent = 1f - ThePercentage * 0.01f;
			break;
		case EquippedArmorEffect.IncreaseSP:
			pcStat.mana += (int)ThePercentage;
			break;
		}
		return pcStat;
	}

	/// <summary>
	/// Appends one line of localized text describing the armor's effect to displayText. The text is
	/// looked up by id and filled with string.Format.
	/// </summary>
	public void SetDisplayArmorEffect(PCStat pcStat, TableArmor armorInfo, ref string displayText)
	{
		EquippedArmorEffect equippedArmorEffect = (EquippedArmorEffect)Convert.ToInt32(armorInfo.status_Type);
		float armour_Value = armorInfo.armour_Value;
		switch (equippedArmorEffect)
		{
		case EquippedArmorEffect.IncreaseHPTimes:
		{
			// Shows the gain rather than the factor. For example, health 1000 with value 1.2 gives
			// (int)1200 − 1000 = 200. The result depends on which pcStat the caller passes.
			int healthGain = (int)(pcStat.health * armour_Value) - pcStat.health;
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001484), healthGain);
			break;
		}
		case EquippedArmorEffect.IncreaseAttackTimes:
		{
			int damageGain = (int)(pcStat.damage1 * armour_Value) - pcStat.damage1;
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001485), damageGain);
			break;
		}
		case EquippedArmorEffect.FiveSeconds_RecoverySP:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001486), armour_Value);
			break;
		case EquippedArmorEffect.StartRushCount:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001487), (int)armour_Value);
			break;
		case EquippedArmorEffect.EnemyReceiveDecreaseDamagePercent:
			// The raw table value is shown here, not the 1 − value × 0.01 factor that
			// AddArmorEffect stores.
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001488), armour_Value);
			break;
		case EquippedArmorEffect.IncreaseHPandSP:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001489), armour_Value);
			break;
		case EquippedArmorEffect.BossGiveDamageIncreaseTimes:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001490), armour_Value);
			break;
		case EquippedArmorEffect.BossReceiveDecreaseDamagePercent:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001491), armour_Value);
			break;
		case EquippedArmorEffect.AddSprintTime:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001492), armour_Value);
			break;
		case EquippedArmorEffect.GetMoneyIncrease:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001493), armour_Value);
			break;
		case EquippedArmorEffect.IncreaseCritical:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001494), (int)armour_Value);
			break;
		case EquippedArmorEffect.GetScoreIncrease:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001495), armour_Value);
			break;
		case EquippedArmorEffect.HurdleReceiveDecreaseDamagePercent:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001496), armour_Value);
			break;
		case EquippedArmorEffect.BarricadeReceiveDecreaseDamagePercent:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001497), armour_Value);
			break;
		case EquippedArmorEffect.IncreaseSP:
			displayText += string.Format(UnitySingleton<DataManager>.instance.GetText(13001498), (int)armour_Value);
			break;
		default:
			// An unknown effect type appends fixed text without format arguments.
			displayText += UnitySingleton<DataManager>.instance.GetText(13001483);
			break;
		}
	}

	/// <summary>
	/// Each element applies two fixed bonuses. Ice and Earth get the same pair. None, returned when
	/// the weapon and skill card types differ, adds nothing.
	/// </summary>
	private PCStat SetElementsEffect(PCStat pcStat)
	{
		ItemElementsType element = this.GetElement();
		switch (element)
		{
		case ItemElementsType.Fire:
			pcStat = this.ElementsHealth(pcStat);
			pcStat = this.ElementsMana(pcStat);
			break;
		case ItemElementsType.Lightning:
			pcStat = this.ElementsHealth(pcStat);
			pcStat = this.ElementsCritical(pcStat);
			break;
		case ItemElementsType.Ice:
			pcStat = this.ElementsHealth(pcStat);
			pcStat = this.ElementsAttack(pcStat);
			break;
		case ItemElementsType.Earth:
			pcStat = this.ElementsHealth(pcStat);
			pcStat = this.ElementsAttack(pcStat);
			break;
		case ItemElementsType.Wind:
			pcStat = this.ElementsMana(pcStat);
			pcStat = this.ElementsCritical(pcStat);
			break;
		}
		return pcStat;
	}

	private PCStat SetBoostStat(PCStat pcStat)
	{
		// ADS adds 10% health and BUY adds 30%, both truncated. Both also add flat damage and
		// mana. For example, 1320 health under ADS becomes 1320 + 132 = 1452. Any other boost type
		// changes nothing.
		switch (UnitySingleton<DataManager>.instance.GETBoostType)
		{
		case BoostType.ADS:
			pcStat.health += (int)(pcStat.health * 0.1f);
			pcStat.damage1 += 10;
			pcStat.specialDamage += 10;
			pcStat.mana += 30;
			break;
		case BoostType.BUY:
			pcStat.health += (int)(pcStat.health * 0.3f);
			pcStat.damage1 += 20;
			pcStat.specialDamage += 20;
			pcStat.mana += 50;
			break;
		}
		return pcStat;
	}

	private PCStat SetPetStat(PCStat pcStat)
	{
		// This step does not check the game mode, unlike GetPetInfo. The level string is parsed
		// with int.Parse, which throws on non-numeric text.
		CPetList usedPet = UnitySingleton<NetworkTableHelper>.instance.GetUsedPet();
		if (usedPet != null)
		{
			PetStatInfo petInfo = UnitySingleton<DataManager>.instance.GetPetInfo(usedPet.pet_id, int.Parse(usedPet.level));
			pcStat.health += petInfo.Health;
			pcStat.damage1 += petInfo.Damage1;
			pcStat.mana += petInfo.Mana;
			pcStat.Critical += petInfo.Critical;
		}
		return pcStat;
	}

	/// <summary>
	/// An element applies only when the weapon and skill card share the same type number. For
	/// example, Fire with Fire gives Fire, Fire with Ice gives None, and a shared number outside
	/// the five elements also gives None.
	/// </summary>
	public ItemElementsType GetElement()
	{
		int matchedType = 0;
		int weaponType = this.GetEquipingWeapon().type;
		int skillCardType = this.GetEquipingSkillCard().type;
		if (weaponType == skillCardType)
		{
			matchedType = weaponType;
		}
		else
		{
			matchedType = 0;
		}
		ItemElementsType result = ItemElementsType.None;
		switch ((ItemElementsType)matchedType)
		{
		case ItemElementsType.Fire:
			result = ItemElementsType.Fire;
			break;
		case ItemElementsType.Lightning:
			result = ItemElementsType.Lightning;
			break;
		case ItemElementsType.Ice:
			result = ItemElementsType.Ice;
			break;
		case ItemElementsType.Earth:
			result = ItemElementsType.Earth;
			break;
		case ItemElementsType.Wind:
			result = ItemElementsType.Wind;
			break;
		default:
			result = ItemElementsType.None;
			break;
		}
		return result;
	}

	/// <summary>
	/// Maps a raw number to one of the five elements, or to None for any other value.
	/// </summary>
	public ItemElementsType GetElement(int elementNumber)
	{
		ItemElementsType result;
		switch ((ItemElementsType)elementNumber)
		{
		case ItemElementsType.Fire:
			result = ItemElementsType.Fire;
			return result;
		case ItemElementsType.Lightning:
			result = ItemElementsType.Lightning;
			return result;
		case ItemElementsType.Ice:
			result = ItemElementsType.Ice;
			return result;
		case ItemElementsType.Earth:
			result = ItemElementsType.Earth;
			return result;
		case ItemElementsType.Wind:
			result = ItemElementsType.Wind;
			return result;
		default:
			result = ItemElementsType.None;
			return result;
		}
	}

	/// <summary>
	/// Uses the same element pairing as SetElementsEffect, with 10 stored for each stat. For
	/// health, SetElementsEffect applies a 10% multiply rather than adding 10.
	/// </summary>
	public ElementStatInfo GetElementStatInfo()
	{
		ElementStatInfo result = default(ElementStatInfo);
		switch (this.GetElement())
		{
		case ItemElementsType.Fire:
			result.health = 10;
			result.mana = 10;
			break;
		case ItemElementsType.Lightning:
			result.health = 10;
			result.chritical = 10;
			break;
		case ItemElementsType.Ice:
			result.health = 10;
			result.attack = 10;
			break;
		case ItemElementsType.Earth:
			result.health = 10;
			result.attack = 10;
			break;
		case ItemElementsType.Wind:
			result.mana = 10;
			result.chritical = 10;
			break;
		}
		return result;
	}

	public PCStat ElementsCritical(PCStat pcStat)
	{
		pcStat.Critical += 10;
		return pcStat;
	}

	public PCStat ElementsMana(PCStat pcStat)
	{
		pcStat.mana += 10;
		return pcStat;
	}

	/// <summary>
	/// SpMultiply, AttackMultiply and HpMultiply scale stats by any factor and truncate toward zero
	/// with the int cast. For example, 55 × 1.5 gives 82.
	/// </summary>
	public PCStat SpMultiply(PCStat pcStat, float multValue)
	{
		pcStat.mana = (int)(pcStat.mana * multValue);
		return pcStat;
	}

	public PCStat ElementsAttack(PCStat pcStat)
	{
		pcStat.damage1 += 10;
		pcStat.specialDamage += 10;
		return pcStat;
	}

	public PCStat AttackMultiply(PCStat pcStat, float multValue)
	{
		pcStat.damage1 = (int)(pcStat.damage1 * multValue);
		pcStat.specialDamage = (int)(pcStat.specialDamage * multValue);
		return pcStat;
	}

	public PCStat ElementsHealth(PCStat pcStat)
	{
		// Adds 10% health with truncation. For example, 1005 gives (int)1105.5 = 1105.
		pcStat.health = (int)(pcStat.health * 1.1f);
		return pcStat;
	}

	public PCStat HpMultiply(PCStat pcStat, float multValue)
	{
		pcStat.health = (int)(pcStat.health * multValue);
		return pcStat;
	}

	/// <summary>
	/// Checks the player's current total mana against the skill card's use_SP. On a shortfall, it
	/// shows the mini popup and returns false.
	/// </summary>
	public bool UseSPCheck(string itemIndex)
	{
		CUserInvenList inventoryItem = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(itemIndex);
		TableSkillCard skillCardInfo = UnitySingleton<DataManager>.instance.GetSkillCardInfo(inventoryItem.item_id, inventoryItem.level);
		PCStat getPlayerAllStatus = Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus;
		if (getPlayerAllStatus.mana < skillCardInfo.use_SP)
		{
			UIPanelBase uIPanelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL, false);
			if (uIPanelBase)
			{
				// DontRequireReceiver keeps SendMessage from logging an error if no component on
				// the panel handles SetText.
				uIPanelBase.SendMessage("SetText", 13000045, SendMessageOptions.DontRequireReceiver);
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Picks health, mana or damage1 by matching the text-type string against three fixed values.
	/// Any other string returns "0".
	/// </summary>
	public string GetArmorStatValue(LANVAREX.TableArmor armorTable, string armorTextType)
	{
		int statValue = 0;
		if (armorTextType == "11000001")
		{
			statValue = armorTable.health;
		}
		else if (armorTextType == "11000002")
		{
			statValue = armorTable.mana;
		}
		else if (armorTextType == "11000003")
		{
			statValue = armorTable.damage1;
		}
		return statValue.ToString();
	}

	public TableWeapon GetEquipingWeapon()
	{
		TableWeapon result;
		result = default(TableWeapon);
		GameMode gameMode = UnitySingleton<DataManager>.instance.GETGameMode;
		// Experience mode ignores the inventory and picks a fixed level-1 weapon for the selected
		// character. Any character not listed keeps the default, empty result.
		if (gameMode == LANVAREX.GameMode.Experience)
		{
			switch (Singleton<PlayerAccountManager>.instance.ExperienceSelectChar)
			{
			case PlayerCharacterType.joun:
				result = UnitySingleton<DataManager>.instance.GetWeaponInfo(4010001, 1);
				break;
			case PlayerCharacterType.kuwan:
				result = UnitySingleton<DataManager>.instance.GetWeaponInfo(4020001, 1);
				break;
			case PlayerCharacterType.jangbi:
				result = UnitySingleton<DataManager>.instance.GetWeaponInfo(4030001, 1);
				break;
			case PlayerCharacterType.chosun:
				result = UnitySingleton<DataManager>.instance.GetWeaponInfo(4040001, 1);
				break;
			}
		}
		else
		{
			// Resolves the used character's weapon_idx to an inventory entry. If no entry is
			// found, the default is returned, which the stat steps treat as empty.
			CUserInvenList inventoryItem = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(Singleton<PlayerAccountManager>.instance.GETCharacterID).weapon_idx);
			if (inventoryItem != null)
			{
				result = UnitySingleton<DataManager>.instance.GetWeaponInfo(inventoryItem.item_id, inventoryItem.level);
			}
		}
		return result;
	}

	public TableArmor GetEquipingArmor()
	{
		TableArmor result;
		result = default(TableArmor);
		// In Experience mode no armor is looked up, so the armor-based steps add nothing.
		// GetEquipingSkillCard below follows the same rule.
		if (UnitySingleton<DataManager>.instance.GETGameMode != GameMode.Experience)
		{
			CUserInvenList inventoryItem = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(Singleton<PlayerAccountManager>.instance.GETCharacterID).armor_idx);
			if (inventoryItem != null)
			{
				result = UnitySingleton<DataManager>.instance.GetArmorInfo(inventoryItem.item_id, inventoryItem.level);
			}
		}
		return result;
	}

	public TableSkillCard GetEquipingSkillCard()
	{
		TableSkillCard result;
		result = default(TableSkillCard);
		if (UnitySingleton<DataManager>.instance.GETGameMode != GameMode.Experience)
		{
			CUserInvenList inventoryItem = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(Singleton<PlayerAccountManager>.instance.GETCharacterID).card_idx);
			if (inventoryItem != null)
			{
				result = UnitySingleton<DataManager>.instance.GetSkillCardInfo(inventoryItem.item_id, inventoryItem.level);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the active pet's stats, or the default when in Experience mode or when no pet is in
	/// use.
	/// </summary>
	public PetStatInfo GetPetInfo()
	{
		PetStatInfo result;
		result = default(PetStatInfo);
		if (UnitySingleton<DataManager>.instance.GETGameMode != GameMode.Experience)
		{
			CPetList usedPet = UnitySingleton<NetworkTableHelper>.instance.GetUsedPet();
			if (usedPet != null)
			{
				result = UnitySingleton<DataManager>.instance.GetPetInfo(usedPet.pet_id, int.Parse(usedPet.level));
			}
		}
		return result;
	}
}
