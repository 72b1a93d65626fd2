/*
 * Fills the buy panel's labels and sprites for the item that itemManager chooses, and handles the
 * buy button. BuyItem checks the player's coins and either shows a "Not enough coins" alert or
 * tells the stored itemManager to apply the purchase, then returns to "Shop Panel". The panel's
 * child objects are found once in Start by their exact names.
 */
using UnityEngine;

public class panelSettings : MonoBehaviour {

    public GameObject m_itemManager;

    GameObject m_description;

    GameObject m_price;

    GameObject m_sprite;

    GameObject m_sprite2;

    GameObject m_title;

    GameObject m_playerMoneyLabel;

    int m_priceVal;

    int m_totalCostVal;

    string m_itemName;

    public UIPanelManager m_mainPanelMan;

    void Start()
    {
        // Searches only the first child of the parent. A child whose name is not listed is
        // ignored, and its field stays unassigned.
        foreach (Transform child in transform.parent.transform.GetChild(0).transform)
        {
            switch (child.name)
            {
                case "ProductDescription Label":
                    m_description = child.gameObject;
                    break;
                case "Price Label":
                    m_price = child.gameObject;
                    break;
                case "Product Title":
                    m_title = child.gameObject;
                    break;
                case "ItemSprite":
                    m_sprite = child.gameObject;
                    break;
                case "ItemSprite2":
                    m_sprite2 = child.gameObject;
                    break;
                case "AccountsCoin Label":
                    m_playerMoneyLabel = child.gameObject;
                    break;
                default:
                    break;
            }

        }
    }
    void Update()
    {
        // Copies the price every frame. BuyItem sets m_totalCostVal to 0, and the next frame
        // restores it.
        m_totalCostVal =m_priceVal;
    }

    public void BuyItem()
    {
        if (!DallaVo.CurrencyManager.CanSpendCurrency(m_totalCostVal))
        {
            // The handler is added each time the alert is shown and removed in
            // NotEnoughAlertButton, so repeated alerts do not stack handlers.
            EtceteraAndroidManager.alertButtonClickedEvent += NotEnoughAlertButton;
            EtceteraAndroid.showAlert("Not enough coins", "You need more coins to buy this item.\nPlay through or visit the Coin Shop to get more!", "Cancel", "Buy coins");
            return;
        }
        FlurryAndroid.logEvent(string.Format("Bought {0} in the shops", m_itemName));
        itemManager currentItemManager = m_itemManager.GetComponent<itemManager>();
        currentItemManager.SetNewStatus(true, 1, m_totalCostVal);
        m_totalCostVal = 0;
        UnityEngine.Debug.Log("Dismissing panel");
        UIPanelManager panelManager = transform.parent.gameObject.GetComponent<UIPanelManager>();
        panelManager.Dismiss();
        panelManager.BringIn("Shop Panel");
    }

    public void NotEnoughAlertButton(string obj)
    {
        UnityEngine.Debug.Log("In not enough alert button");
        // Matches the button text passed to showAlert. "Cancel" only removes the handler.
        if (obj == "Buy coins")
        {
            UnityEngine.Debug.Log("Bringing in the coin shop");

            m_mainPanelMan.DismissImmediate();
            m_mainPanelMan.BringIn("CoinShop");
        }
        EtceteraAndroidManager.alertButtonClickedEvent -= NotEnoughAlertButton;
    }

    public void SetPrice(int _value)
    {
        m_priceVal = _value;
        m_price.GetComponent<SpriteText>().Text = _value.ToString();
        // Also refreshes the player's balance each time a price is shown.
        m_playerMoneyLabel.GetComponent<SpriteText>().Text = DallaVo.CurrencyManager.GetCurrency().ToString();
    }

    public void SetDescription(string _description)
    {
        m_description.GetComponent<SpriteText>().Text = _description;
    }

    public void SetImage(int _imageIdx)
    {
        // The Unity object comparison is true when no second sprite was found. In that case the
        // index is played on the first sprite. Otherwise indices 0 and 1 use the first sprite, and
        // higher indices use the second, shifted by 2: index 3 plays animation 1 on the second
        // sprite.
        if (m_sprite2 == false)
        {
            m_sprite.GetComponent<PackedSprite>().PlayAnim(_imageIdx);
        }
        else
        {
            if (_imageIdx < 2)
            {
                m_sprite.renderer.enabled = true;
                m_sprite.GetComponent<PackedSprite>().PlayAnim(_imageIdx);
                m_sprite2.renderer.enabled = false;
            }
            else
            {
                m_sprite2.renderer.enabled = true;
                m_sprite2.GetComponent<PackedSprite>().PlayAnim(_imageIdx-2);
                m_sprite.renderer.enabled = false;
            }                
        }
        
    }

    public void SetTitle(int _animIdx)
    {
        m_title.GetComponent<PackedSprite>().PlayAnim(_animIdx);
    }

    public void SetIdentifier(string _itemName)
    {
        m_itemName = _itemName;
    }

    public void SetCurrentItemManager(GameObject _Manager)
    {
        // BuyItem later reads this object's itemManager component to apply the purchase.
        m_itemManager = _Manager;
    }
}
