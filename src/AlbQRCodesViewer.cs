/*
 * Shows one QR code as an overlay. CreateQRCodeView puts the "AlbQRCodesViewer" prefab under the
 * main canvas and sizes it. Init fills the title, the QR sprite and the description from the
 * chosen entry. A click on the overlay destroys it.
 */
using DataUtils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZXing;

public class AlbQRCodesViewer : MonoBehaviour {
    public TextMeshProUGUI ContentText;
    public Text Title;
    public Text Description;
    public Image QRCode;

    public int currentIndex;
    /// <summary>
    /// selectedIndex must be a valid index into infos, or Init throws.
    /// </summary>
    public static AlbQRCodesViewer CreateQRCodeView(string cardName, System.Collections.Generic.List<AlbQRCodeInfo> infos, Style pStyle, int selectedIndex = 0) {
        GameObject QRCodeView = GameObject.Instantiate(Resources.Load<GameObject>("AlbQRCodesViewer"));
        QRCodeView.transform.SetParent(BaseApplication.GetInstance().MainCanvas.transform);
        RectTransform rect = QRCodeView.GetComponent<RectTransform>();
        // Zero offsets make the rect cover exactly its anchor area, and scale 1 undoes any scale
        // change from reparenting.
        rect.offsetMax = rect.offsetMin = Vector2.zero;
        rect.localScale = Vector3.one;

        AlbQRCodesViewer viewer = QRCodeView.GetComponent<AlbQRCodesViewer>();
 
        viewer.Init(cardName, infos, pStyle, selectedIndex);
        return viewer;
    }

    private void Init(string cardName, System.Collections.Generic.List<AlbQRCodeInfo> infos, Style pStyle, int selectedIndex) {
        Title.text = cardName;
        // The QR sprite is built from the entry's text at size 512.
        QRCode.sprite = Utils.StringToQRCode(infos[selectedIndex].qrcode_text, Color.white, Color.black, 512);
        Description.text = infos[selectedIndex].description;
        ContentText.SetText(LanguageManager.GetValue("AlbQRContent"));
        GetComponent<Button>().onClick.AddListener(delegate {
            Destroy(this.gameObject);
        });
    }

    public struct AlbQRCodeInfo {
        public string qrcode_text;
        public string description;

        public AlbQRCodeInfo(string text, string description) {
            this.qrcode_text = text;
            this.description = description;
        }
    }
}
