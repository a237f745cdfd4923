/*
 * Drives one in-app purchase button. When enabled, it fills the name, description, info and icon
 * from IAPSku for its sku. It then fills the price text and applies the purchased look, waiting if
 * IAPManager has not finished initializing: Init raises flags, and Update polls them each frame
 * and runs each pending step once. A click buys through IAPManager.BuySku. The purchase callback
 * forwards a message to the configured objects and reapplies the purchased state. "Purchased"
 * means an owned non-consumable, or a consumable whose disablePurchaseConsumable flag is set.
 */
using System;
using UnityEngine;

// główny obiekt
// prefab _IAP_click_Purchase
public class IAP_click_Purchase : MonoBehaviour {
  #region fields

  [HideInInspector]
  public string sku = string.Empty;

  [Tooltip("obiekt z ikonką - jesli inny niz obiekt do ktorego jest podpięty button")]
  public GameObject iconObject;

  [Tooltip("item do wyświetlenia ceny")]
  public TextMesh setPriceText;

  [Tooltip("item do wyświetlenia nazwy")]
  public TextMesh setNameText;

  [Tooltip("item do wyświetlenia opisu")]
  public TextMesh setDescriptionTextLong;

  [Tooltip("item do wyświetlenia opisu")]
  public TextMesh setDescriptionTextShort;

  [Tooltip("item do wyświetlenia info")]
  public TextMesh setInfoTextLong;

  [Tooltip("item do wyświetlenia info")]
  public TextMesh setInfoTextShort;

  [Tooltip("button wyświetlenia info")]
  public GameObject infoButton;

  /// <summary>
  /// Decides whether Init shows or hides infoButton.
  /// </summary>
  [NonSerialized]
  [HideInInspector]
  public bool haveInfoButton;

  [Tooltip("Czy ustawić tekst purchased na itemie ceny")]
  public bool setPurchasedTextOnPrice;

  [Tooltip("Funkcja wywołana po zakupie (parametr sku)")]
  public string callbackAfterPurchaseFunction = string.Empty;

  [Tooltip("Obiekty na których zostanie wywołany callback po zakupie")]
  public GameObject[] callbackAfterPurchaseObjects;

  [Tooltip("Non-consumable - czy efekt clika ma być zablokowany na zakupionym")]
  public bool disableClickIfPurchased = true;

  [Tooltip("Non-consumable - obiekty do zdisablowania")]
  public GameObject[] disableClickObjects;

  [Tooltip("Non-consumable - zmiana materiału na zakupionym")]
  public Material setMaterialIfPurchased;

  [Tooltip("Non-consumable - chowamy te obiekty gdy jest kupiony")]
  public GameObject[] hideObjectsIfPurchased;

  [Tooltip("Non-consumable - pokazujemy te obiekty gdy jest kupiony")]
  public GameObject[] showObjectsIfPurchased;

  [Tooltip("Buttony purchase innych in-appów")]
  public IAP_click_Purchase[] otherMultiPurchase;

  [NonSerialized]
  [HideInInspector]
  public string nameTextFormat = string.Empty;

  /// <summary>
  /// A format starting with 't' is passed to Trl.GetFormat; any other non-empty format goes to
  /// string.Format.
  /// </summary>
  [NonSerialized]
  [HideInInspector]
  public string priceTextFormat = string.Empty;

  /// <summary>
  /// Replaces the price text of a consumable that is shown as purchased.
  /// </summary>
  [NonSerialized]
  [HideInInspector]
  public string disableConsumablePriceText = string.Empty;

  [NonSerialized]
  [HideInInspector]
  public bool disablePurchaseConsumable;

  /// <summary>
  /// Swaps which description and info text meshes Init treats as the main ones.
  /// </summary>
  [NonSerialized]
  [HideInInspector]
  public bool boostersTokensPreview;

  /// <summary>
  /// Cached from IAPSku in Init; OnClick and UpdatePurchasedNonConsumable use it.
  /// </summary>
  private bool isConsumable;

  // flaga dla Update
  private bool initUpdatePurchasedNonConsumable;

  // flaga dla Update
  private bool initSetPriceText;

  // edytowany obiekt nie związany z produktem IAP
  public static string editorEmptySku = "[none]";
  #endregion

  #region unity methods

  void Awake() {
  }

  /// <summary>
  /// Runs the whole setup each time the object is enabled, so texts and purchased state are
  /// rebuilt.
  /// </summary>
  void OnEnable() {
    Init();
  }

  void Update() {
    // Each flag is cleared before its step runs, so the step runs once after initialization
    // finishes.
    if (initUpdatePurchasedNonConsumable && IAPManager.Instance() && IAPManager.Instance().IsInitializationFinished()) {
      initUpdatePurchasedNonConsumable = false;
      UpdatePurchasedNonConsumable();
    }
    if (initSetPriceText && IAPManager.Instance() && IAPManager.Instance().IsInitializationFinished()) {
      initSetPriceText = false;
      InitPriceText();
    }
  }
  #endregion

  #region methods

  void Init() {
    if (sku == editorEmptySku) {
      return;
    }

    isConsumable = IAPSku.IsConsumable(sku);

    if (setPriceText != null) {
      // uzupełnić po zainicjalizowaniu
      setPriceText.text = string.Empty;
    }

    // mogą być dodatkowe obiekty do pokazania/ukrycie poszerzonego opisu itemu i info dla bonusów i tokenów
    // preview w menu
    var setDescriptionTextA = boostersTokensPreview ? setDescriptionTextShort : setDescriptionTextLong;
    // With preview on, the short description is the main one; with it off, the long one is.
    // Whichever is not main gets hidden.
    var setDescriptionTextB = boostersTokensPreview ? setDescriptionTextLong : setDescriptionTextShort;
    // If the main mesh is missing, the other takes its place and nothing is hidden. Example:
    // preview on, short description null, long set → the long one shows the preview text.
    if (setDescriptionTextA == null) {
      // na odwrót - przypięty opis na pełnym obszarze
      setDescriptionTextA = setDescriptionTextB;
      setDescriptionTextB = null;
    }
    // preview w ikonie
    var setInfoTextA = boostersTokensPreview ? setInfoTextLong : setInfoTextShort;
    // For info the choice is reversed: preview picks the long mesh as the main one.
    var setInfoTextB = boostersTokensPreview ? setInfoTextShort : setInfoTextLong;
    if (setInfoTextA == null) {
      // na odwrót - przypięty opis na pełnym obszarze
      setInfoTextA = setInfoTextB;
      setInfoTextB = null;
    }

    if (setNameText != null) {
      setNameText.gameObject.SetActive(true);
      if (nameTextFormat.Length > 0) {
        setNameText.text = Trl.GetFormat(nameTextFormat, IAPSku.GetName(sku));
      } else {
        setNameText.text = IAPSku.GetName(sku);
      }
      setNameText.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
    }

    if (setDescriptionTextA != null) {
      setDescriptionTextA.gameObject.SetActive(true);
      setDescriptionTextA.text = IAPSku.GetDescription(sku, boostersTokensPreview);
      setDescriptionTextA.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
    }
    if (setDescriptionTextB != null) {
      setDescriptionTextB.gameObject.SetActive(false);
    }

    if (setInfoTextA != null) {
      setInfoTextA.gameObject.SetActive(true);
      setInfoTextA.text = IAPSku.GetInfo(sku, boostersTokensPreview);
      setInfoTextA.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
    }
    if (setInfoTextB != null) {
      setInfoTextB.gameObject.SetActive(false);
    }

    if (infoButton != null) {
      infoButton.SetActive(haveInfoButton);
    }

    if (iconObject != null) {
      iconObject.GetComponent<Renderer>().material = Resources.Load(IAPSku.GetMaterial(sku)) as Material;
    }

    // uzupełnić po zainicjalizowaniu
    initUpdatePurchasedNonConsumable = false;

    // Only non-consumables and disabled consumables can show a purchased state here.
    if (!isConsumable || disablePurchaseConsumable) { // obsługa non-consumable jako in-app (non-sku)
      // An unowned non-consumable is waited on while IAP is still initializing, because its owned
      // status may not be known yet.
      if (!isConsumable && !IAPSku.IsNonConsumablePurchased(sku) &&
          IAPManager.Instance() && !IAPManager.Instance().IsInitializationFinished()) {
        // czekamy na zainicjalizowanie IAP
        initUpdatePurchasedNonConsumable = true;
        initSetPriceText = true; // w razie co też czekamy na to tutaj
        // The return skips the price step below; when Update runs InitPriceText, it also applies
        // the purchased state.
        return;
      } else {
        UpdatePurchasedNonConsumable();
      }
    }

    initSetPriceText = false;
    if (setPriceText != null) {
      // If IAPManager has no instance, this counts as finished and the price is filled at once.
      if (IAPManager.Instance() && !IAPManager.Instance().IsInitializationFinished()) {
        // czekamy na zainicjalizowanie IAP
        initSetPriceText = true;
      } else {
        InitPriceText(); // można od razu
      }
    }
  }

  void InitPriceText() {
    if (setPriceText == null) {
      return;
    }
    if (IAPManager.Instance()) {
      // The free-next-item label takes the place of any price.
      if (IAPManager.Instance().IsNextPurchaseFreeBonusItem()) {
        setPriceText.text = Trl.Get("tIAPNextFreeItemLabel");
      } else {
        var priceInfo = IAPManager.Instance().GetRealPriceInfo(sku);
        if (priceTextFormat.Length > 0) {
          // Example: priceTextFormat "Buy {0}" with price "$1.99" goes through string.Format and
          // gives "Buy $1.99".
          if (priceTextFormat[0] == 't') { // może być format-translate
            setPriceText.text = Trl.GetFormat(priceTextFormat, priceInfo);
          } else { // może być format-string
            setPriceText.text = string.Format(priceTextFormat, priceInfo);
          }
        } else {
          setPriceText.text = priceInfo;
        }
      }

      setPriceText.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
    }

    // Runs last so the purchased label, when enabled, overwrites the price just written.
    UpdatePurchasedNonConsumable();
  }

  /// <summary>
  /// Refreshes everything by rerunning Init, not just the price.
  /// </summary>
  public void UpdatePrice() {
    Init();
  }

  void Click() {
    OnClick();
  }

  void OnClick() {
    if (IAPManager.Instance()) {
      // Consumables can always be bought again; an owned non-consumable ignores clicks.
      if (isConsumable || !IAPSku.IsNonConsumablePurchased(sku)) {
        IAPManager.Instance().BuySku(sku, CallbackAfterPurchase);
      }
    }
  }

  void CallbackAfterPurchase(string sku) {
    // Messages are sent only when both a target list and a function name are set; the argument is
    // this component, not the sku.
    if (callbackAfterPurchaseObjects.Length > 0 && callbackAfterPurchaseFunction.Length > 0) {
      for (int i = 0; i < callbackAfterPurchaseObjects.Length; ++i) {
        callbackAfterPurchaseObjects[i].SendMessage(callbackAfterPurchaseFunction, this, SendMessageOptions.DontRequireReceiver);
      }
    }

    // update purchased status - UI
    UpdatePurchasedNonConsumable();
  }

  public void UpdatePurchasedNonConsumable() {
    // non-consumable
    if (isConsumable ? disablePurchaseConsumable : IAPSku.IsNonConsumablePurchased(sku)) {
      if (disableClickIfPurchased) {
        for (int i = 0; i < disableClickObjects.Length; ++i) {
          if (disableClickObjects[i]) {
            // The purchased state is applied by sending "Disable"; objects without a receiver
            // ignore it.
            disableClickObjects[i].SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
          }
        }
      }

      if (setMaterialIfPurchased) {
        if (iconObject != null) {
          // The purchased material goes on iconObject when one is set, otherwise on this object's
          // own renderer.
          iconObject.GetComponent<Renderer>().material = setMaterialIfPurchased;
        } else {
          GetComponent<Renderer>().material = setMaterialIfPurchased;
        }
      }

      for (int i = 0; i < hideObjectsIfPurchased.Length; ++i) {
        if (hideObjectsIfPurchased[i]) {
          hideObjectsIfPurchased[i].SetActive(false);
        }
      }

      for (int i = 0; i < showObjectsIfPurchased.Length; ++i) {
        if (showObjectsIfPurchased[i]) {
          showObjectsIfPurchased[i].SetActive(true);
        }
      }

      if (setPurchasedTextOnPrice && setPriceText != null) {
        // Disabled consumables show disableConsumablePriceText instead of the translated purchased
        // label.
        if (disablePurchaseConsumable) {
          setPriceText.text = disableConsumablePriceText; // chowamy cały button
        } else {
          setPriceText.text = Trl.Get("tIAPPurchasedLabel");
        }
        setPriceText.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
      }
    }
  }
  #endregion
}
