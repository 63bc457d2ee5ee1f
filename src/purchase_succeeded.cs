/*
 * Handles purchase callbacks. Buying ads removal sets ads_bought in PlayerPrefs and clears the
 * static should_show_ads. Each coin deal adds its amount from store.deals_prices to total_coins.
 * Awake makes sure ads_bought exists before reading it into should_show_ads. The scene number
 * recorded by OnLevelWasLoaded decides which object is told coins_increased.
 */
using UnityEngine;

public class purchase_succeeded : MonoBehaviour {

	public static bool should_show_ads;

	private int scene_no;

	void OnLevelWasLoaded(int level)
	{
		// Until this callback runs, scene_no keeps its default of 0.
		scene_no = level;
	}

	void Awake()
	{
		set_ads_playerprefs();
		check_should_show_ads();
	}

	void Start () 
	{
	
	}

	public void ads_purchased_CB()
	{
		PlayerPrefs.SetInt("ads_bought",1);
		should_show_ads = false;
		 
		// If a GoogleMobileAdsImplement sits on the same object, finish_ads is called on it.
		GoogleMobileAdsImplement g = gameObject.GetComponent<GoogleMobileAdsImplement>();
		if(g!=null)
		{
			g.finish_ads();
		}
	}

	public void coins1PurchaseSuccessCb()
	{
		// Deals 1 to 4 map to indices 0 to 3 of store.deals_prices.
		set_coins_value(store.deals_prices[0]);
	}
	
	public void coins2PurchaseSuccessCb()
	{
		set_coins_value(store.deals_prices[1]);
	}
	
	public void coins3PurchaseSuccessCb()
	{
		set_coins_value(store.deals_prices[2]);
	}
	
	public void coins4PurchaseSuccessCb()
	{
		set_coins_value(store.deals_prices[3]);
	}

	public void set_coins_value(int value)
	{
		int coins = PlayerPrefs.GetInt("total_coins");
		
		coins += value;
		
		PlayerPrefs.SetInt("total_coins",coins);
			
			
		// In scene 0 the main camera is told, in scene 1 the in-game GUI. In any other scene the
		// total is saved and nobody is told.
		switch(scene_no)
		{
		case 0:
			if(Camera.main)
			{
				Camera.main.SendMessage("coins_increased");
			}
			else
			{
				print("Camera not found");
			}
			break;
		
		case 1:
			if(GameObject.FindGameObjectWithTag("ingamegui"))
			{
				GameObject g = GameObject.FindGameObjectWithTag("ingamegui");
					
				g.SendMessage("coins_increased");
			}
			
			break;
		}

	}


	public void set_ads_playerprefs()
	{
		if (!PlayerPrefs.HasKey("ads_bought"))
		{
			PlayerPrefs.SetInt("ads_bought",0);
		}
	}

	public void check_should_show_ads()
	{
		// Any stored value other than 1 keeps ads showing.
		if(PlayerPrefs.GetInt("ads_bought") == 1)
		{
			should_show_ads = false;
		}
		else
		{
			should_show_ads = true;
		}
	}
}
