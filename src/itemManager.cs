/*
 * Drives one shop row made of ShopItemScript children. Each frame it polls their selected and
 * bring-in-panel flags. For skins and unique copters it keeps one item selected by turning off the
 * previous one and saving the new choice to PlayerPrefs. It opens the "Buy Panel" through
 * UIPanelManager and fills it through panelSettings, then applies a confirmed purchase to the item
 * shown. The coin shop (type 2) builds no item list and does nothing per frame.
 */
using UnityEngine;
using System.Collections.Generic;
using DallaVo;
public class itemManager : MonoBehaviour {

    List<ShopItemScript> m_shopItems;

    /// <summary>
    /// Starts at 0, so item 0 counts as the active one until another item becomes selected.
    /// </summary>
    int m_currentActive;

    //game object with pannel manager on it
    public GameObject m_panelManagerObj;

    public GameObject m_panelSettingObj;

    UIPanelManager m_panelManager;

    panelSettings m_panelSettings;

    /// <summary>
    /// The item last shown in the buy panel. SetNewStatus applies the purchase to this item.
    /// </summary>
    private int m_currentItemIdx;

    public int m_shopTypeIdx; // 0 for skins 1 for copters 2 for coin shop

    GameObject m_price0, m_price1, m_price2, m_price3;

    private bool m_pricesSet = false;

    private bool m_setDefualt = true;
	// Use this for initialization
	void Start () {
        if (m_shopTypeIdx != 2)
        {       
            m_shopItems = new List<ShopItemScript>();
            // Child order gives each item's list index, and every child is expected to carry a
            // ShopItemScript.
            for (int i = 0; i < transform.childCount; i++)
            {
                m_shopItems.Add(transform.GetChild(i).gameObject.GetComponent<ShopItemScript>());
                if (m_shopItems[i].GetSelected())
                {
                    m_currentItemIdx = i;
                }
            }
        }
        m_panelManager = m_panelManagerObj.GetComponent<UIPanelManager>();
        m_panelSettings = m_panelSettingObj.GetComponent<panelSettings>();
	}
	
	// Update is called once per frame
	void Update () {
        switch (m_shopTypeIdx)
        {
            case 0:
                for (int i = 0; i < m_shopItems.Count; i++)
                {
                    if (m_shopItems[i].GetSelected())
                    {
                        CheckSkinSelection(i);
                    }
                    if (m_shopItems[i].GetBringInPanel())
                    {
                        BringInPanel(i);
                    }
                }
                // CheckSkinSelection clears m_setDefualt first, so the default skin is used only
                // when no skin was selected in this frame.
                if (m_setDefualt)
                {
                    SetDefualtItem();
                }
                break;
            case 1:
                for (int i = 0; i < m_shopItems.Count; i++)
                {
                    if (m_shopItems[i].GetUniqueSelectable() && m_shopItems[i].GetSelected())
                    {
                        CheckSelection(i);
                    }
                    if (m_shopItems[i].GetBringInPanel())
                    {
                        BringInPanel(i);
                    }
                }
                break;
            case 2:
                break;
        }



    }

    /// <summary>
    /// For example, with item 0 active and item 2 newly selected, item 0 is turned off, item 2
    /// becomes active and its name is saved as "SelectedCopter".
    /// </summary>
    void CheckSelection(int _idx)
    {
        if (m_currentActive != _idx)
        {
            m_shopItems[m_currentActive].SetSelected(false);
            m_currentActive = _idx;
            PlayerPrefs.SetString("SelectedCopter", m_shopItems[m_currentActive].GetName());
        }
    }

    void CheckSkinSelection(int _idx)
    {
        UnityEngine.Debug.Log("Check Copter Selection");
        m_setDefualt = false;
        if (m_currentActive != _idx)
        {
            m_shopItems[m_currentActive].SetSelected(false);
            m_currentActive = _idx;
            if (m_shopTypeIdx == 0)
                PlayerPrefs.SetInt("SelectedSkin", m_shopItems[m_currentActive].GetItemOrderIndex());            
        }
    }

    void BringInPanel(int _idx)
    {
        // The flag is cleared first, so the panel opens only once for each tap.
        m_shopItems[_idx].SetBringInPanel(false);
        m_panelManager.Dismiss();
        m_panelManager.BringIn("Buy Panel", UIPanelManager.MENU_DIRECTION.Forwards);
        SetPanel(_idx);
        m_currentItemIdx = _idx;
    }

    void SetPanel(int _idx)
    {
        m_panelSettings.SetPrice(m_shopItems[_idx].GetPrice());
        m_panelSettings.SetDescription(m_shopItems[_idx].GetDescription());
        m_panelSettings.SetIdentifier(m_shopItems[_idx].GetName());
        m_panelSettings.SetImage(m_shopItems[_idx].GetItemOrderIndex());
        m_panelSettings.SetTitle(m_shopItems[_idx].GetItemOrderIndex());
        m_panelSettings.SetCurrentItemManager(this.gameObject);
    }

    public void SetNewStatus(bool _bought, int _quantity, int itemValue)
    {
        m_shopItems[m_currentItemIdx].SetBought(_bought );
        // The cost is removed here, after panelSettings has checked that the player can afford it.
        CurrencyManager.RemoveCurrency(itemValue);
    }

    public void CloseButton()
    {
        m_panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.Backwards);
        m_panelManager.BringIn("Shop Panel", UIPanelManager.MENU_DIRECTION.Forwards);
    }

    public void SwitchPanel()
    {
    }

    /// <summary>
    /// Selects the item named "Defualt" and stops further attempts after it is found.
    /// </summary>
    void SetDefualtItem()
    {
        for (int i = 0; i < m_shopItems.Count; i++)
        {
            
            if (m_shopItems[i].GetName() == "Defualt")
            {
                m_setDefualt = false;
                m_shopItems[i].SetSelected(true);
            }
        }
    }
}
