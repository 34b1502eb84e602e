/*
 * Drives the settings panel. Toggles flip flags on SaveData.instance.data or PlayerPrefs values,
 * and Update re-syncs the check sprites every frame, so a flag changed elsewhere shows without a
 * refresh call. Flags in SaveData reach storage only when SaveData saves, while the name-display
 * and both language choices go to PlayerPrefs at once. Text language and button language are
 * separate settings, told apart by the bool passed to GetLanguageIsJapanese and the translation
 * calls. While settingLogoFade is set, every sprite update returns early and leaves the sprites as
 * they are.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	/// <summary>
	/// Stored as 1 or 0; a missing key reads as 1, so names are shown by default.
	/// </summary>
	const string SettingNameDispKey = "SettingNameDispKey";
	
	public UISprite settingLogo;
	
	public bool settingLogoFade;
	
	public MessageWindow window;
	
	public GameObject	Filter;
	
	public UISprite notificationLabel;
	public UISprite soundLabel;
	public UISprite languageLabel;
	public UISprite buttonLanguageLabel;
	public UISprite nameInputLabel;
	public UILabel nameInputButtonLabel;
	public UISprite helpLabel;
	public UISprite catNameLabel;

	public NameInputWindow nameInputWindow;

	public UILabel deviceChangeCodeTitleLabel;
	public UILabel deviceChangeCodeDesLabel;

	/// <summary>
	/// True until InitChangeDeviceCodeText first caches the label transforms.
	/// </summary>
	bool init = true;

	Vector3 defaultTitleScl;
	Vector3 defaultDesScl;
	Vector3 defaultDesPos;

	public UISprite BGMCheckSprite;
	public UISprite SECheckSprite;
	public UISprite NotificationCheckSprite;
	public UISprite nameDispCheckSprite;
	public UISprite LanguageJpCheckSprite;
	public UISprite LanguageEnCheckSprite;
	public UISprite ButtonLanguageJpCheckSprite;
	public UISprite ButtonLanguageEnCheckSprite;

	void Awake()
	{
	
	}

	void Start()
	{
		// Sets the labels and both language check pairs once; the other check sprites follow from
		// Update.
		InitSetting();
		InitLanguage();
		InitButtonLanguage();
	}
	
	void InitSetting() {
		// Uses the text-language setting (false). InitChangeDeviceCodeText follows, so both the
		// button label and the device-change text switch together when this reruns after a
		// language change.
		if (MainManager.instance.GetLanguageIsJapanese(false)) {
			nameInputButtonLabel.text = "確認・変更";
		} else {
			nameInputButtonLabel.text = "Change";
		}
		InitChangeDeviceCodeText();
	}
		
	void Update () {
		BGMMuteButtonSpriteUpdate();
		SEMuteButtonSpriteUpdate();
		NotificationSpriteUpdate();
		NameDispSpriteUpdate();
	}

	/// <summary>
	/// Inverts the flag, then plays the BGM source when unmuted and stops it when muted.
	/// </summary>
	void BGMToggleMute(){
		SaveData.instance.data.muteFlagBGM = !SaveData.instance.data.muteFlagBGM;
		
		BGMMuteButtonSpriteUpdate();
		
		if(!SaveData.instance.data.muteFlagBGM) {
			MainManager.instance.bgm.Play();
		} else {
			MainManager.instance.bgm.Stop();
		}
	}

	void BGMMuteButtonSpriteUpdate(){
		if(settingLogoFade){
			return;
		}
		
		// The check is shown while BGM is not muted, so a ticked box means sound on. The
		// activeSelf tests skip SetActive when the sprite is already in that state.
		if(!SaveData.instance.data.muteFlagBGM){
			if(!BGMCheckSprite.gameObject.activeSelf){
				BGMCheckSprite.gameObject.SetActive(true);
			}
		} else {
			if(BGMCheckSprite.gameObject.activeSelf){
				BGMCheckSprite.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Toggling SE leaves the bgm source as its own mute flag has it.
	/// </summary>
	void SEToggleMute(){
		SaveData.instance.data.muteFlagSE= !SaveData.instance.data.muteFlagSE;
		
		SEMuteButtonSpriteUpdate();
		
		if(!SaveData.instance.data.muteFlagBGM) {
			MainManager.instance.bgm.Play();
		} else {
			MainManager.instance.bgm.Stop();
		}
	}

	void SEMuteButtonSpriteUpdate(){
		if(settingLogoFade){
			return;
		}
		
		// Same pattern: ticked while SE is not muted.
		if(!SaveData.instance.data.muteFlagSE){
			if(!SECheckSprite.gameObject.activeSelf){
				SECheckSprite.gameObject.SetActive(true);
			}
		} else {
			if(SECheckSprite.gameObject.activeSelf){
				SECheckSprite.gameObject.SetActive(false);
			}
		}
	}

	void ToggleNotification(){
		// Only the flag and sprite change here; storage waits for SaveData.Save.
		SaveData.instance.data.notificationFlag= !SaveData.instance.data.notificationFlag;
		NotificationSpriteUpdate();
	}

	void NotificationSpriteUpdate(){
		if(settingLogoFade){
			return;
		}
		
		// Ticked while notificationFlag is false, the reverse of what its name suggests.
		if(!SaveData.instance.data.notificationFlag){
			if(!NotificationCheckSprite.gameObject.activeSelf){
				NotificationCheckSprite.gameObject.SetActive(true);
			}
		} else {
			if(NotificationCheckSprite.gameObject.activeSelf){
				NotificationCheckSprite.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Each get reads PlayerPrefs, and NameDispSpriteUpdate calls it every frame.
	/// </summary>
	public static bool SettingNameDispFlag {
		get{
			return PlayerPrefs.GetInt(SettingNameDispKey, 1) == 1;
		} set {
			PlayerPrefs.SetInt(SettingNameDispKey, value ? 1 : 0);
		}
	}

	void ToggleNameDisp()
	{
		SettingNameDispFlag = !SettingNameDispFlag;
		NameDispSpriteUpdate();
	}

	void NameDispSpriteUpdate(){
		if(settingLogoFade){
			return;
		}
		nameDispCheckSprite.gameObject.SetActive(SettingNameDispFlag);
	}

	void InitLanguage() {
		LanguageSpriteUpdate();
	}

	void SetJpLanguage() {
		// Returns early if the text language is already Japanese. Otherwise it stores the choice,
		// retranslates text sprites, reruns InitSetting for the label strings and moves the
		// checks.
		if (MainManager.instance.GetLanguageIsJapanese(false)) {
			return;

		}

		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageJapanese);


		MainManager.instance.AllSpriteTranslationJapanese(false);
		InitSetting();
		LanguageSpriteUpdate();
	}

	void SetEnLanguage(){
		if (!MainManager.instance.GetLanguageIsJapanese(false)) {
			return;
		}
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		MainManager.instance.AllSpriteTranslationEnglish(false);
		InitSetting();
		LanguageSpriteUpdate();

	}

	void LanguageSpriteUpdate() {
		if(settingLogoFade){
			return;
		}
		
		if (MainManager.instance.GetLanguageIsJapanese(false)){
			if(!LanguageJpCheckSprite.gameObject.activeSelf){
				LanguageJpCheckSprite.gameObject.SetActive(true);
			}
			if(LanguageEnCheckSprite.gameObject.activeSelf){
				LanguageEnCheckSprite.gameObject.SetActive(false);
			}
		} else {
			if(LanguageJpCheckSprite.gameObject.activeSelf){
				LanguageJpCheckSprite.gameObject.SetActive(false);
			}
			if(!LanguageEnCheckSprite.gameObject.activeSelf){
				LanguageEnCheckSprite.gameObject.SetActive(true);
			}
		}
	}

	void InitButtonLanguage() {
		ButtonLanguageSpriteUpdate();
	}

	void SetJpButtonLanguage() {
		// Button language only. Unlike SetJpLanguage, this does not rerun InitSetting, so the text
		// labels keep their language.
		if (MainManager.instance.GetLanguageIsJapanese(true)) {
			return;
			
		}
		
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageJapanese);
		MainManager.instance.AllSpriteTranslationJapanese(true);
		ButtonLanguageSpriteUpdate();
	}
	
	void SetEnButtonLanguage(){
		if (!MainManager.instance.GetLanguageIsJapanese(true)) {
			return;
		}
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageEnglish);
		MainManager.instance.AllSpriteTranslationEnglish(true);
		ButtonLanguageSpriteUpdate();
	}
	
	void ButtonLanguageSpriteUpdate() {
		if(settingLogoFade){
			return;
		}
		
		if (MainManager.instance.GetLanguageIsJapanese(true)){
			if(!ButtonLanguageJpCheckSprite.gameObject.activeSelf){
				ButtonLanguageJpCheckSprite.gameObject.SetActive(true);
			}
			if(ButtonLanguageEnCheckSprite.gameObject.activeSelf){
				ButtonLanguageEnCheckSprite.gameObject.SetActive(false);
			}
		} else {
			if(ButtonLanguageJpCheckSprite.gameObject.activeSelf){
				ButtonLanguageJpCheckSprite.gameObject.SetActive(false);
			}
			if(!ButtonLanguageEnCheckSprite.gameObject.activeSelf){
				ButtonLanguageEnCheckSprite.gameObject.SetActive(true);
			}
		}
	}

	void Open()
	{
		window.openFlag = true;
	}

	void Close()
	{
		window.openFlag = false;
	}

	void OpenPlivacyPolicy(){
		Application.OpenURL("http://studio.example/policy.html");
	}

	void InitChangeDeviceCodeText(){
		// The first call caches the title scale and description position. The Japanese branch
		// restores them, while the English branch leaves the label transforms as they are.
		if(init){
			defaultTitleScl = deviceChangeCodeTitleLabel.transform.localScale;
			defaultDesPos = deviceChangeCodeDesLabel.transform.localPosition;
			init = false;
		}

		if(MainManager.instance.GetLanguageIsJapanese(false)){
			deviceChangeCodeTitleLabel.text = "データ引き継ぎ";
			deviceChangeCodeDesLabel.text = "機種変更を行う際に、ゲームデータを引き継いでプレイすることができます。";
			deviceChangeCodeTitleLabel.transform.localScale = defaultTitleScl;
			deviceChangeCodeDesLabel.transform.localPosition = defaultDesPos;
		} else {
			deviceChangeCodeTitleLabel.text = "Game data at device change";
			deviceChangeCodeDesLabel.text = "Game data is preserved. User can continue playing after changing device model!";
		}
	}

	void OpenNameInputWindow(){
		nameInputWindow.Open();
	}
}
