/*
 * The main screen's coin display: both texts show the stored coin total.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameController : MonoBehaviour
{
    public static UI_GameController Instence = null;
    public Text m_AllCoinText;
    public Text m_DownCoinText;

    void Awake()
    {
        Instence = this;
    }

    public void SetTextNumber()
    {
        m_AllCoinText.text = string.Format("{0:C0}", PlayerAccountDB.GetAllCoin);
    }

    public void SetDownCoin()
    {
        m_DownCoinText.text = string.Format("{0:C0}", PlayerAccountDB.GetAllCoin);
    }
}
