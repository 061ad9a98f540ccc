/*
 * Purchase popup: PopShow shows the gold cost and remembers the item key, and the buy button later
 * passes that key to ShopManager.instance.BuyTarget.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyAction : MonoBehaviour
{
    public static BuyAction instance;
    public Text txt;
    private void Awake()
    {
        instance = this;
    }
    public Button btn_Buy;
    private string _key;
    // Start is called before the first frame update
    void Start()
    {
        btn_Buy.onClick.AddListener(() =>
        {
            ToBuyTarget();
        });
    }
    internal void PopShow(int NUMBER,string KEY)
    {
        transform.Find("Connect").gameObject.SetActive(true);
        txt.text = ("将花费"+NUMBER + "金币");
        _key = KEY;
    }
    /// <summary>
    /// Uses the key from the most recent PopShow; before any PopShow it is null.
    /// </summary>
    private void ToBuyTarget()
    {
        ShopManager.instance.BuyTarget(_key);
    }
}
