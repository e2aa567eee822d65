/*
 * Sets up a lottery button from a price, a free-text string and a per-mille discount. A non-empty
 * free string shows the free label and red point instead of the cost. A discount strictly between
 * 0 and 1000 shows the discount badge and lowers the cost.
 */
using UnityEngine;

public class dwLotteryButton : MonoBehaviour 
{
	public GameObject costGo;
	public UILabel costLabel;
	
	public GameObject freeGo;
	public UILabel freeLabel;
	
	public GameObject discountGo;
	public UILabel discountLabel;
	
	public GameObject redPointGo;
	
	
	public void Init(int _price, string _freeString, int _discount)
	{
		bool free = !string.IsNullOrEmpty(_freeString);
		bool discount = _discount < 1000 && _discount > 0;
		
		if (costGo)
		{
			costGo.SetActiveRecursively(!free);
		}
		
		if (freeGo)
		{
			freeGo.SetActiveRecursively(free);
		}
		
		if (redPointGo)
		{
			redPointGo.SetActiveRecursively(free);
		}
		
		if (free)
		{
			if (freeLabel)
			{
				freeLabel.text = _freeString;
			}
		}
		else if(costLabel)
		{
			// For example, price 300 with discount 850 gives floor(255.0) = 255; with no discount
			// the full price is shown.
			int cost = discount ? Mathf.FloorToInt((float)_price * (float)_discount * 0.001f) : _price;
			
			costLabel.text = cost.ToString();
		}
		
		if (discountGo)
		{
			discountGo.SetActiveRecursively(discount);
		}
		
		if (discount && discountLabel)
		{
			// 850 is displayed as 8.5.
			discountLabel.text = ((float)_discount*0.01f).ToString();
		}
	}
}
