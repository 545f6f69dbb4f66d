/*
 * Language picker: it highlights the chosen label in yellow, moves the select frame onto its
 * button and stores the choice when confirmed or closed. initFirstRun starts from the system
 * language, hides Back and shows OK, while init starts from the stored user language. On first run
 * the tap sounds stay muted.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationGUI : WindowGUI {

  public Image selectFrame;

  public RectTransform backBtn;
  public RectTransform okBtn;
  public Button[] langBtns;
  public Text[] langLbls;

  /// <summary>
  /// Starts at ENG so the first updateLang has a previous label to reset to white.
  /// </summary>
  private Constants.eSupportedLangs selectedLang = Constants.eSupportedLangs.ENG;
  private bool isFirstRun = false;

  public void initFirstRun(){
    isFirstRun = true;
    backBtn.gameObject.SetActive(false);
    okBtn.gameObject.SetActive(true);
    updateLang(Util.getLangIDBySystemLang());
  }

  public void init () {
    updateLang(User.Instance.SupportedLang);
  }

  private void updateLang(Constants.eSupportedLangs newLang){
    // Enum value minus one is the array index, e.g. a value of 1 uses slot 0 in both langLbls and
    // langBtns.
    int idx = (int)selectedLang - 1;
    langLbls[idx].color = new Color(1f,1f,1f);

    idx = (int)newLang - 1;
    selectedLang = newLang;
    langLbls[idx].color = new Color(1f,0.847f,0f,1f);

    // The frame is parented to the chosen button, moved to first sibling so it draws behind the
    // button, and centered on it.
    selectFrame.transform.SetParent(langBtns[idx].transform, true);
    selectFrame.transform.SetAsFirstSibling();
    selectFrame.transform.localPosition = new Vector3(0f,0f,0f);
  }

	public void OnLangChanged(RectTransform btn){
    if(!isFirstRun){
      GUI2D.playTapSound();
    }
    // Buttons are matched by the start of their name; the POR prefix selects BPORT.
    if(btn.name.StartsWith("GER")){
      updateLang(Constants.eSupportedLangs.GER);
    }
    if(btn.name.StartsWith("FRA")){
      updateLang(Constants.eSupportedLangs.FRA);
    }
    if(btn.name.StartsWith("POL")){
      updateLang(Constants.eSupportedLangs.POL);
    }
    if(btn.name.StartsWith("HUN")){
      updateLang(Constants.eSupportedLangs.HUN);
    }
    if(btn.name.StartsWith("ESP")){
      updateLang(Constants.eSupportedLangs.ESP);
    }
    if(btn.name.StartsWith("POR")){
      updateLang(Constants.eSupportedLangs.BPORT);
    }
    if(btn.name.StartsWith("ITA")){
      updateLang(Constants.eSupportedLangs.ITA);
    }
    if(btn.name.StartsWith("ENG")){
      updateLang(Constants.eSupportedLangs.ENG);
    }
  }
  public void OnConfirmLang(){
    if(!isFirstRun){
      GUI2D.playTapSound();
    }
    // Saves the choice, marks the language as set, loads its text file, enters the main menu and
    // closes the window.
    User.Instance.SupportedLang = selectedLang;
    User.Instance.isLangSet = true;
    User.Instance.saveData();
    Localization.Instance.loadLangFile(selectedLang);
    THPManager.Instance.enterMainMenu();
    GUI2D.Instance.CloseLocalizationGUI(false);
  }

  public void OnBack(){
    if(!isFirstRun){
      GUI2D.playTapSound();
    }
    // Saves and reloads only when the choice differs from the stored language, and tells the close
    // call whether it changed.
    bool selectedLangChanged = false;
    if(User.Instance.SupportedLang != selectedLang){
      User.Instance.SupportedLang = selectedLang;
      User.Instance.saveData();
      Localization.Instance.loadLangFile(selectedLang);
      selectedLangChanged = true;
    }
    GUI2D.Instance.CloseLocalizationGUI(selectedLangChanged);
  }
}
