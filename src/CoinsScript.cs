/*
 * Each frame writes a coin count into the attached SpriteText, chosen by m_coinTextType: 0 shows
 * the coins earned from StageController and 1 shows the stored currency total, while any other
 * value leaves the text unchanged.
 */
using UnityEngine;
using DallaVo;

public class CoinsScript : MonoBehaviour 
{
	public int m_coinTextType;
	private SpriteText m_coinText;
	private int m_totalCoins;

	void Start () 
	{
		m_coinText = GetComponent<SpriteText>();
		m_totalCoins = CurrencyManager.GetCurrency();
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(m_coinTextType)
		{
			case 0:
				m_coinText.Text = StageController.Instance.GetCoinsEarned().ToString();
				break;
			case 1:
				m_coinText.Text = CurrencyManager.GetCurrency().ToString();
				break;
		}
	}
}
