using System;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

// The army screen: one UnitRow per unit type, bound to "army.<type>". A row's Buy adds a unit of
// its type, Sell takes one away, Upgrade raises the forge, which every unit follows.
public class BarracksMenu : PopupMenu
{
	// A row: a UnitRow, its list-item binding, and Buy, Sell and Upgrade buttons.
	public GameObject unitRowPrefab;

	void Awake()
	{
		UnitRow.OnBuy += OnBuy;
		UnitRow.OnSell += OnSell;
		UnitRow.OnUpgrade += OnUpgrade;
	}

	void OnDestroy()
	{
		UnitRow.OnBuy -= OnBuy;
		UnitRow.OnSell -= OnSell;
		UnitRow.OnUpgrade -= OnUpgrade;
	}

	protected override void Start()
	{
		base.Start();
		foreach (UnitType type in Enum.GetValues(typeof(UnitType)))
		{
			GameObject row = Instantiate(unitRowPrefab, transform, false);
			row.name = type.ToString();
			UnitRow unitRow = row.GetComponent<UnitRow>();
			row.GetComponentInChildren<ListItemComponentBinding>().path = "army." + type;
			row.transform.Find("BuyButton").GetComponent<Button>().onClick.AddListener(unitRow.Buy);
			row.transform.Find("SellButton").GetComponent<Button>().onClick.AddListener(unitRow.Sell);
			row.transform.Find("UpgradeButton").GetComponent<Button>().onClick.AddListener(unitRow.Upgrade);
		}
	}

	void OnBuy(string unitId)
	{
		PlayResult(UnitUtils.BuyUnit((UnitType)Enum.Parse(typeof(UnitType), unitId)));
	}

	void OnSell(string unitId)
	{
		PlayResult(UnitUtils.SellUnit((UnitType)Enum.Parse(typeof(UnitType), unitId)));
	}

	void OnUpgrade(string unitId)
	{
		PlayResult(PlayerUtils.UpgradeForge());
	}

	void PlayResult(bool success)
	{
		GameServices.GetAudioService().PlayEffect(success ? "purchasesuccessful" : "purchasefailed");
	}

	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		PlayerUtils.UpdateContext();
	}
}
