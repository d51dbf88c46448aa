/*
 * Icon with a value label. The init methods optionally change the value type, reload the icon
 * through create, and write the value as money, short money or raw text. The refresh methods touch
 * only the label. hide and show toggle the parent object, while hideObj and showObj toggle this
 * object alone.
 */
using UnityEngine;

public class ValueScript : MonoBehaviour 
{
	public GameIds icoValueType = GameIds.Ico_Coins;
	
	public UI2DSprite icoSprite;
	public UILabel lValue;

	public void hide()
	{
		// Hiding acts on the parent, so any siblings under it disappear too.
		this.gameObject.transform.parent.gameObject.SetActive(false);
	}

	public void show()
	{
		this.gameObject.transform.parent.gameObject.SetActive(true);
	}

	public void hideObj()
	{
		this.gameObject.SetActive(false);
	}
	
	public void showObj()
	{
		this.gameObject.SetActive(true);
	}

	public void initAs(long value)
	{
		create();

		lValue.text = GUtils.formatMoney(value);
	}

	public void initAs(GameIds newType, long value)
	{
		icoValueType = newType;

		create();

		lValue.text = GUtils.formatMoney(value);
	}

	public void initAsShort(GameIds newType, long value)
	{
		icoValueType = newType;
		
		create();
		
		lValue.text = GUtils.formatMoneyShort(value);
	}

	public void initAs(GameIds newType, ulong value)
	{
		icoValueType = newType;

		create();

		lValue.text = GUtils.formatMoney((long)value);
	}

	public void initAsText(string value)
	{
		create();

		lValue.text = value;
	}

	public void initAsText(GameIds newType, string value)
	{
		icoValueType = newType;

		create();

		lValue.text = value;
	}

	public void refreshAs(long value)
	{
		lValue.text = GUtils.formatMoney(value);
	}

	public void refreshAs(ulong value)
	{
		lValue.text = GUtils.formatMoney((long)value);
	}

	public void refreshAsText(string value)
	{
		lValue.text = value;
	}

	protected void create()
	{
		if (icoSprite == null)
		{
			icoSprite = GetComponent<UI2DSprite>();
		}

		// With no sprite component, only the label is set.
		if (icoSprite == null)
		{
			return;
		}

		// A negative type or a missing factory clears the icon instead of keeping the old sprite.
		if (GlobalSprites.factory() == null || (int)icoValueType < 0)
		{
			icoSprite.sprite2D = null;
			return;
		}

		icoSprite.sprite2D = GlobalSprites.factory().getSprite((int)icoValueType);
	}
}
