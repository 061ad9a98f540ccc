/*
 * Singleton set in Awake whose PopTop shows the child object named Connect.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPlyRechargeAction : MonoBehaviour
{
    public static BuyPlyRechargeAction instance;
    void Awake()
    {
        instance = this;
    }
    public void PopTop()
    {
        transform.Find("Connect").gameObject.SetActive(true);
    }
}
