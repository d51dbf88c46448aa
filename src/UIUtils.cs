/*
 * Tints UISprite backgrounds to show whether something is affordable, with helpers that ask GUtils
 * about coins, diamonds or wood.
 */
using UnityEngine;

public class UIUtils
{
	public static void setGradient (UISprite background, bool isNormal, bool isAvailable)
	{
		// A null background is logged and left unchanged.
		if (background == null) {
			 
			TORVOROBaseAbstract.e("Background for setGradient is null!");
			return;
		}
		// isNormal takes precedence over isAvailable. Normal is all white; otherwise the top turns
		// green when available and red when not. The bottom is always white.
		if (isNormal) {
			background.gradientBottom = Color.white;
			background.gradientTop = Color.white;
			background.applyGradient = true;
		} else if (isAvailable) {
			background.gradientBottom = Color.white;
			background.gradientTop = Color.green;
			background.applyGradient = true;
		} else {
			background.gradientBottom = Color.white;
			background.gradientTop = Color.red;
			background.applyGradient = true;
		}
	}

	public static void setGradient (UISprite background)
	{
		// Gives the normal, all-white gradient.
		setGradient(background, true, false);

	}

	public static void setGradientDependingOnItem(UISprite background, long itemCost) {
		setGradient (background, false, GUtils.isAwailableForPlayerMoney(itemCost));

	}
	public static void setGradientDependingOnDiamonds(UISprite background, long itemCost) {
		setGradient (background, false, GUtils.isAwailableForPlayerDiamonds(itemCost));
		
	}
	public static void setGradientDependingOnWoods(UISprite background, long itemCost) {
		setGradient (background, false, GUtils.isAwailableForPlayerWood(itemCost));
		
	}
	public static void setGradientDependingOnDiamondsAndCoins(UISprite background, long diamondCost, long coinCost) {
		// Green only when both the diamonds and the coins are enough.
		setGradient (background, false, GUtils.isAwailableForPlayerDiamonds(diamondCost) && GUtils.isAwailableForPlayerMoney(coinCost));
	
	}


}
