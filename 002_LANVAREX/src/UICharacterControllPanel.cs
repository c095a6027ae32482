/*
 * Draws the lobby character as a body sprite animation and a weapon sprite animation, with atlases
 * loaded by character id and weapon name from resource paths. Awake_Init records the in-use
 * character in PlayerAccountManager. Init registers a command under characterEquipmentChange so
 * that other code can move the character and swap its weapon through
 * UICharacterControllEquipChangeCommand. ChangePlayerEquipment repositions the body, loads the new
 * weapon atlas and restarts the animation; OnDestroy removes the command and unloads the sprite
 * textures.
 */
using LANVAREX;
using UnityEngine;

/// <summary>
/// Command wrapper that forwards its arguments to a single panel instance.
/// </summary>
public class UICharacterControllEquipChangeCommand : Command {
   UICharacterControllPanel characterControllPanel;

   public UICharacterControllEquipChangeCommand(UICharacterControllPanel controllPanel) {
      this.characterControllPanel = controllPanel;
   }

   /// <summary>
   /// Arguments must arrive as a parent GameObject, a Vector3 local position, a CharacterLobbyState
   /// and a weapon index string, in that order. A wrong type throws on the cast before the base
   /// call runs.
   /// </summary>
   public override bool Excute(params object[] args) {
      //아래 코드가 없어 캐릭터 변경 안됨 배포 파일에 실수로 누락 한 이유는 그때 당시에는 배포 할 파일을 Scarlett Ojbect로 배포했기 때문.
      characterControllPanel.ChangePlayerEquipment((GameObject)args[0], (Vector3)args[1], (CharacterLobbyState)args[2], (string)args[3]);
      return base.Excute(args);
   }

   /// <summary>
   /// Returns the body object, whatever T is.
   /// </summary>
   public override object Excute<T>() {
      return characterControllPanel.GetPlayer();
   }
}

public class UICharacterControllPanel : UIPanelBase {

   /// <summary>
   /// Command key: Init adds it and OnDestroy removes it.
   /// </summary>
   public static string characterEquipmentChange = "characterEquipmentChange";

   public UICustomSpriteAnimation characterBody;
   public UICustomSpriteAnimation characterWeapon;

   private UIAtlas playerBodyAtlas;
   private UIAtlas playerWeaponAtlas;

   protected override void PopupClose(GameObject go) {}

   public override void Awake_Init() {
      base.Awake_Init();
      // The in-use character id stored here is read by ChangeAnimation during Init to choose the
      // idle frame rate.
      PlayerCharacterType newCharType = UtilManager.StringToEnum<PlayerCharacterType>(UnitySingleton<NetworkTableHelper>.instance.GetCharacterEnglishName(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id));
      Singleton<PlayerAccountManager>.instance.GETCharacterID = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id;
      Singleton<PlayerAccountManager>.instance.selectChar = newCharType;
   }

   public override void Init() {
      base.Init();
      Singleton<CommandManager>.instance.Add(characterEquipmentChange, new UICharacterControllEquipChangeCommand(this));

      playerBodyAtlas = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<UIAtlas>(NGUIResourcesPath.NGUICharAtlasPath + "Body/" +
                                                                             "CharacterBody_Atlas") as UIAtlas;
      // The body atlas is applied only when the load yields an atlas; otherwise the sprite keeps
      // its current one.
      if (playerBodyAtlas != null) {
         characterBody.GetComponent<UISprite>().atlas = playerBodyAtlas;
      }

      NetworkPacketProtocol.CUserCharList char_main = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter();
      NetworkPacketProtocol.CUserInvenList weapon_main = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(char_main.weapon_idx);
      // The equipped weapon's table entry supplies the name used in both the atlas path and the
      // sprite name prefixes.
      TableWeapon weaponInfo = UnitySingleton<DataManager>.instance.GetWeaponInfo(weapon_main.item_id, weapon_main.level);

      // The atlas path is the character atlas root, then the char id folder, then the weapon name.
      playerWeaponAtlas = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<UIAtlas>(NGUIResourcesPath.NGUICharAtlasPath +
                                                                                              char_main.char_id + "/" + weaponInfo.name) as UIAtlas;
      if (playerWeaponAtlas != null) {
         characterWeapon.GetComponent<UISprite>().atlas = playerWeaponAtlas;
      }

      ChangePlayerAnimation(CharacterLobbyState.STATE_IDLE, weaponInfo);
      // Parents the body to this panel at the character's default offset.
      ChangePlayerPosition(gameObject);
   }

   public GameObject GetPlayer() {
      if (characterBody.gameObject != null) {
         return characterBody.gameObject;
      }
      return null;
   }

   /// <summary>
   /// A localPosition equal to the zero vector means the character's default offset, so an explicit
   /// zero position cannot be requested. For an id outside the four cases, the position is left as
   /// it was. Example: 3020001 without a position lands at (0, -100.5, 0).
   /// </summary>
   private void ChangePlayerPosition(GameObject parent, Vector3 localPosition = default(Vector3)) {
      if (!characterBody.gameObject.activeSelf) {
         characterBody.gameObject.SetActive(true);
      }

      // A null parent returns the body to this panel.
      if (parent == null) {
         characterBody.transform.parent = this.gameObject.transform;
      }
      else {
         characterBody.transform.parent = parent.transform;
      }

      // The char id must be numeric, or Convert.ToInt32 throws.
      int charID = System.Convert.ToInt32(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id);
      switch (charID) {
         case 3010001:
            if (localPosition != default(Vector3))
               characterBody.transform.localPosition = localPosition;
            else
               characterBody.transform.localPosition = Vector3.right * 0 + Vector3.up * -99f; 
            break;
         case 3020001:
            if (localPosition != default(Vector3))
               characterBody.transform.localPosition = localPosition;
            else
               characterBody.transform.localPosition = Vector3.right * 0 + Vector3.up * -100.5f; 
            break;
         case 3030001:
            if (localPosition != default(Vector3))
               characterBody.transform.localPosition = localPosition;
            else
               characterBody.transform.localPosition = Vector3.right * 0 + Vector3.up * -86.5f; 
            break;
         case 3040001:
            if (localPosition != default(Vector3))
               characterBody.transform.localPosition = localPosition;
            else
               characterBody.transform.localPosition = Vector3.right * 0 + Vector3.up * -98f; 
            break;
      }
      // CharacterBoyd UICustomSpriteAnimation 초기화를 위해 밖으로 빼면 게임 씬에서 터져서
      // 여기서 실행 해 줌
      characterBody.gameObject.SetActive(false);
      characterBody.gameObject.SetActive(true);
   }

   /// <summary>
   ///  로비 캐릭터 모션 행에는 Idle, Jump, Run, Attack 만 존재 한다.
   /// </summary>
   public void ChangePlayerAnimation(CharacterLobbyState animationType, TableWeapon weaponTable) {
      ChangeAnimation(animationType, weaponTable);
   }

   /// <summary>
   /// Only idle and run set frame rates and name prefixes; any other state keeps the previous
   /// prefixes but is still restarted and rescaled below. Idle runs at 3 frames per second for
   /// 3030001 and at 10 for the rest. The weapon prefix joins the sprite name, the weapon name and
   /// the state suffix.
   /// </summary>
   private void ChangeAnimation(CharacterLobbyState animationType, TableWeapon weaponTableInfo) {
      switch (animationType) {
         case CharacterLobbyState.STATE_IDLE:
            switch (Singleton<PlayerAccountManager>.instance.GETCharacterID)
            {
                case "3030001":
                    characterBody.SetFramesPerSecond(3);
                    characterWeapon.SetFramesPerSecond(3);
                    break;
                    default:
                       characterBody.SetFramesPerSecond(10);
                       characterWeapon.SetFramesPerSecond(10);
                       break;
            }
            characterBody.SetNamePrefix(Singleton<PlayerAccountManager>.instance.SelectCharSpriteName + "_Stand");
            characterWeapon.SetNamePrefix(Singleton<PlayerAccountManager>.instance.SelectCharSpriteName + weaponTableInfo.name + "_Stand");
            break;
         case CharacterLobbyState.STATE_RUN:
            characterBody.SetFramesPerSecond(10);
            characterWeapon.SetFramesPerSecond(10);
            characterBody.SetNamePrefix(Singleton<PlayerAccountManager>.instance.SelectCharSpriteName + "_Run");
            characterWeapon.SetNamePrefix(Singleton<PlayerAccountManager>.instance.SelectCharSpriteName + weaponTableInfo.name + "_Run");
            break;
      }

      // Restarts both animations from the first frame so that body and weapon stay in step.
      characterBody.ResetToBeginning();
      characterWeapon.ResetToBeginning();
      characterBody.transform.localScale = Vector3.one;
      characterWeapon.transform.localScale = Vector3.one;
      // The weapon sprite takes the body's size so that the two layers overlay exactly.
      characterWeapon.GetComponent<UISprite>().width = characterBody.GetComponent<UISprite>().width;
      characterWeapon.GetComponent<UISprite>().height = characterBody.GetComponent<UISprite>().height;
   }

   /// <summary>
   /// Moves the body, resolves the weapon, swaps the weapon atlas and restarts the animation in the
   /// given state. The weapon is the given inventory index, or the character's equipped weapon when
   /// weaponIdx is the empty string; a null weaponIdx takes the else branch and is looked up as an
   /// index.
   /// </summary>
   public void ChangePlayerEquipment(GameObject parent, Vector3 localPosition, CharacterLobbyState animationType, string weaponIdx) {
      ChangePlayerPosition(parent, localPosition);

      NetworkPacketProtocol.CUserCharList userCharTable = null;
      NetworkPacketProtocol.CUserInvenList userInvenTable = null;
      TableWeapon weaponTableInfo = default(TableWeapon);
      
      //만약 이미 구입하 캐릭이라면
      if (UnitySingleton<NetworkTableHelper>.instance.GetUserCharacterCheck(Singleton<PlayerAccountManager>.instance.GETCharacterID)) {
         userCharTable = UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(Singleton<PlayerAccountManager>.instance.GETCharacterID);
      }
      else {//아닌경우 전사로 기본 설정한다.
         userCharTable = UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter("3010001");
      }
      
      if (weaponIdx == string.Empty) {
         userInvenTable = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(userCharTable.weapon_idx);
         weaponTableInfo = UnitySingleton<DataManager>.instance.GetWeaponInfo(userInvenTable.item_id, userInvenTable.level);
      }
      else {
         userInvenTable = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(weaponIdx);
         weaponTableInfo = UnitySingleton<DataManager>.instance.GetWeaponInfo(userInvenTable.item_id, userInvenTable.level);
      }
      
      // The old weapon texture is unloaded before the new atlas is loaded.
      Resources.UnloadAsset(characterWeapon.GetComponent<UISprite>().mainTexture);

      Object playerWeapon = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<UIAtlas>(NGUIResourcesPath.NGUICharAtlasPath +
                                                                                                userCharTable.char_id + "/" + weaponTableInfo.name);
      playerWeaponAtlas = playerWeapon as UIAtlas;
      characterWeapon.GetComponent<UISprite>().atlas = playerWeaponAtlas;
      ChangeAnimation(animationType, weaponTableInfo);
   }

   public override void OnDestroy() {
      // The command is removed first so that no caller reaches this panel while it is torn down.
      Singleton<CommandManager>.instance.Remove(characterEquipmentChange);
      // Atals를 생성할 때 Resources.Load로 생성하기 때문에 메모리 해제를 해 줘야 함.
      if (characterBody != null)
         if (characterBody.GetComponent<UISprite>().mainTexture != null) {
            Resources.UnloadAsset(characterBody.GetComponent<UISprite>().mainTexture);
            characterBody = null;
            Destroy(characterBody);
         }

      if (characterWeapon != null)
         if (characterWeapon.GetComponent<UISprite>().mainTexture != null) {
            Resources.UnloadAsset(characterWeapon.GetComponent<UISprite>().mainTexture);
            characterWeapon = null;
            Destroy(characterWeapon);
         }
      base.OnDestroy();
   }
}
