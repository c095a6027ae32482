/*
 * Fills the agreement panel's five labels with text looked up by numeric id from the shared
 * DataManager instance when the component wakes.
 */
using UnityEngine;

public class UITitleAgreementPanel : MonoBehaviour {

	public UILabel agreementCancel;
	public UILabel agreementOk;
	public UILabel agreementTitle;
	public UILabel agreementCenterButton;
	public UILabel agreementInfo;

	void Awake() {
		agreementTitle.text = UnitySingleton<DataManager>.instance.GetText(40);
		// Reuses id 40, so the center button always shows the same text as the title.
		agreementCenterButton.text = UnitySingleton<DataManager>.instance.GetText(40);
		agreementOk.text = UnitySingleton<DataManager>.instance.GetText(41);
		agreementCancel.text = UnitySingleton<DataManager>.instance.GetText(42);
		agreementInfo.text = UnitySingleton<DataManager>.instance.GetText(43);
	}
	
}
