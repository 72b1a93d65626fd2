/*
 * A shop entry (a skin, a copter or a coin pack) that copies its bought and selected flags from
 * ShopController's record for m_identifierName, shows a tick or dollar sprite every frame, and
 * writes its selected flag back to that record. BuyMenu is the tap handler: for coin packs it
 * starts an in-app purchase, for owned items it changes the selection, and for locked items it
 * raises m_bringInPanel. itemManager polls GetSelected and GetBringInPanel to keep a single
 * selection and to open the buy panel, then calls SetBought once the purchase is confirmed.
 */
using UnityEngine;
using DallaVo;
public class ShopItemScript : MonoBehaviour {

    // Needs values Flags for bought and in use or not in use.    

    public string m_identifierName;

    public string m_descriptionString;

    public int m_itemPrice;

    public bool m_unlocked=false;

    private bool m_selected = false;

    private bool m_bringInPanel =false;

    private PackedSprite m_selectedSprite;

    public int m_itemOrderIdx;

    public int m_shopType; // 0 for skins 1 for copters 2 for coin shop

    /// <summary>
    /// When true, a copter shows its tick only while it is the selected one, and itemManager
    /// unselects the others. When false, any unlocked copter shows the tick and is marked selected.
    /// </summary>
    public bool m_uniquSelectable = true;
    public int m_selectableGroup = -1; // -1 for no group 0 for Agility group 1 for speed

    void Start()
    {
        // The record returned by purchasedItem is read twice here and written through in many
        // places, so it holds the state that outlives this object.
        m_unlocked = ShopController.Instance.purchasedItem(m_identifierName).purchased;
        m_selected = ShopController.Instance.purchasedItem(m_identifierName).selected;
        // A saved selection is published again to PlayerPrefs: skins by order index and copters by
        // name, so other code can read the current choice.
        if (m_selected)
        {
            switch (m_shopType)
            {
                case 0:
                      PlayerPrefs.SetInt("SelectedSkin", m_itemOrderIdx);
                      break;
                case 1:
                    if (m_uniquSelectable) // PLEASE NOTE THIS IS QUITE AN ASSUMPTION
                    {
                        PlayerPrefs.SetString("SelectedCopter", m_identifierName);
                    }
                    break;
            }
        }

        switch (m_shopType)
        {
            case 0:
                // Default items are always owned. The default copter also becomes selected when no
                // copter name is stored, because PlayerPrefs.GetString returns an empty string for
                // a missing key.
                if (m_identifierName == "Defualt")
                {
                    m_unlocked = true;
                    ShopController.Instance.purchasedItem(m_identifierName).purchased = true;
                }
                break;
            case 1:
                if (m_identifierName == "DefualtCopter")
                {
                    m_unlocked = true;
                    ShopController.Instance.purchasedItem(m_identifierName).purchased = true;
                    if(PlayerPrefs.GetString("SelectedCopter") == string.Empty)
                    {
                        m_selected = true;
                    }
                }
                break;
        }

        // GetComponentInChildren also searches this object. The first PackedSprite it finds is the
        // only indicator, switched between the "tick" and "dollar" animations.
        m_selectedSprite = this.transform.GetComponentInChildren<PackedSprite>();
    }

    void Update()
    {
        // Each branch rewrites the record's selected flag every frame, so the record follows
        // m_selected and not the other way round.
        switch (m_shopType)
        {
            case 0:
                if (m_selected)
                {
                    m_selectedSprite.gameObject.renderer.enabled = true;
                    m_selectedSprite.PlayAnim("tick");
                    ShopController.Instance.purchasedItem(m_identifierName).selected = true;
                }
                if (!m_unlocked)
                {
                    m_selectedSprite.PlayAnim("dollar");
                }
                if (m_unlocked && !m_selected)
                {
                    ShopController.Instance.purchasedItem(m_identifierName).selected = false;
                    m_selectedSprite.gameObject.renderer.enabled = false;
                }
                break;
            case 1:
                // While it is locked, BubbleShield checks its purchased flag every frame, so a
                // purchase made elsewhere shows without reloading the scene.
                if (m_identifierName == "BubbleShield" && !m_unlocked)
                {
                    m_unlocked = ShopController.Instance.purchasedItem(m_identifierName).purchased;
                }
                if (!m_unlocked)
                {
                    m_selectedSprite.PlayAnim("dollar");
                }
                if (m_uniquSelectable)
                {
                    if (m_selected)
                    {
                        m_selectedSprite.gameObject.renderer.enabled = true;
                        m_selectedSprite.PlayAnim("tick");
                        ShopController.Instance.purchasedItem(m_identifierName).selected = true;
                    }
                    if (m_unlocked && !m_selected)
                    {
                        m_selectedSprite.gameObject.renderer.enabled = false;
                        ShopController.Instance.purchasedItem(m_identifierName).selected = false;
                    }
                }
                else
                {
                    if (m_unlocked)
                    {
                        m_selectedSprite.gameObject.renderer.enabled = true;
                        m_selectedSprite.PlayAnim("tick");
                        ShopController.Instance.purchasedItem(m_identifierName).selected = true;
                    }
                }
                break;
            // Coin packs have no indicator state.
            case 2:

                break;
        }
    }

    public void BuyMenu()
    {
        if (m_shopType == 2)
        {  // Purchase trhough IAP
            // Order indices 0 to 3 map to the four coin products. Any other index starts no
            // purchase.
            switch (m_itemOrderIdx)
            {
                case 0:
                    PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifier10ThousandCoins);
                    break;
                case 1:
                    PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifier75ThousandCoins);
                    break;
                case 2:
                    PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifier200ThousandCoins);
                    break;
                case 3:
                    PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifier1Million);
                    break;
            }
        }
        else
        { // Spend virtual currency
          
            if (m_unlocked)
            {  
                // Select the copter
                if (m_selectableGroup < 0)
                {
                    ShopController.Instance.purchasedItem(m_identifierName).selected = true;
                    m_selected = true;
                }
                else
                {
                    // Grouped upgrades toggle, so tapping an owned, selected upgrade clears the
                    // group's stored choice.
                    if (!m_selected)
                    {
                        Debug.Log("Select an upgrade" + m_identifierName);
                        SelectUpgrade();
                    }
                    else
                    {
                        Debug.Log("Unselect an upgrade" + m_identifierName);
                        UnSelectUpgrade();
                    }
                }
            }
            else
            {
                // itemManager.Update sees this flag, opens the buy panel and clears it again.
                m_bringInPanel = true;
            }
        }
    }

    public bool GetSelected()
    {
        return m_selected;
    }

    public void SetSelected(bool _state)
    {
        ShopController.Instance.purchasedItem(m_identifierName).selected = _state;
        m_selected = _state;
    }

    /// <summary>
    /// An empty string in the group's key means no upgrade of that group is chosen.
    /// </summary>
    private void UnSelectUpgrade()
    {
        if (m_selectableGroup == 0)
        {
            PlayerPrefs.SetString("SelectedAgility", string.Empty);
        }
        if (m_selectableGroup == 1)
        {
            PlayerPrefs.SetString("SelectedSpeed", string.Empty);
        }
        m_selected = false;
        ShopController.Instance.purchasedItem(m_identifierName).selected = false;
    }

    private void SelectUpgrade()
    {
        if (m_selectableGroup == 0)
        {
            PlayerPrefs.SetString("SelectedAgility", m_identifierName);
        }
        if (m_selectableGroup == 1)
        {
            PlayerPrefs.SetString("SelectedSpeed", m_identifierName );
        }
        m_selected = true;
        ShopController.Instance.purchasedItem(m_identifierName).selected = true;
    }

    public bool GetBringInPanel()
    {
        return m_bringInPanel;
    }

    public void SetBringInPanel(bool _state)
    {
        m_bringInPanel = _state;
    }

    public int GetPrice()
    {
        return m_itemPrice;
    }

    public string GetDescription()
    {
        return m_descriptionString;
    }

    /// <summary>
    /// Called after a purchase. Ungrouped items become selected at once. Grouped items go through
    /// BuyMenu, which now sees m_unlocked true. For example, a speed upgrade (group 1) that is not
    /// selected runs SelectUpgrade and stores its name under "SelectedSpeed". Passing false to a
    /// grouped item makes BuyMenu raise m_bringInPanel instead.
    /// </summary>
    public void SetBought(bool _state)
    {
        ShopController.Instance.purchasedItem(m_identifierName).purchased = _state;
        m_unlocked = _state;
        if (m_selectableGroup < 0)
        {
            SetSelected(_state);
        }
        else
        {
            BuyMenu();
        }
    }

    public string GetName()
    {
        return m_identifierName;
    }

    public int GetItemOrderIndex()
    {
        return m_itemOrderIdx;
    }



    public bool GetUniqueSelectable()
    {
        return m_uniquSelectable;
    }
}
