/*
 * Holds one gold store bundle, its name, store product ID and the gold it grants, all set once by
 * the constructor and only read afterwards.
 */
using UnityEngine;

public class GoldData {
	
	private string m_sBundleName;
	private string m_sProductID;
	private int m_iGoldValue;
	
	public GoldData( string name, string productID, int goldValue ) {
		m_sBundleName = name;
		m_sProductID = productID;
		m_iGoldValue = goldValue;
	}
	
	public string BundleName {
		get {
			return this.m_sBundleName;	
		}	
	}
	
	public string ProductID {
		get {
			return this.m_sProductID;	
		}	
	}
	
	public int GoldValue {
		get {
			return this.m_iGoldValue;
		}
	}
}
