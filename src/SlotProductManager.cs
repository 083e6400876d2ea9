/*
 * Keeps a per-user list of purchase records, shaped as {"ProductList":[...]}, in a file named by
 * the user's fileID followed by SMProductInfo.txt. Search and remove load that file lazily when
 * nothing is in memory. AddProductInfo saves straight away, while RemoveTransactionIDByOID only
 * changes memory until SaveProductInfo is called.
 */
using UnityEngine;


public class SlotProductManager : MonoBehaviour {
	
	private JSONObject _productInfo;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Returns false when the file content is empty, leaving _productInfo as it was.
	/// </summary>
	public bool loadProductInfo(){

		string content =  Psss.readFromDisk(Singleton<SlotUserManager>.Instance._userData.fileID +  "SMProductInfo.txt");

		if(string.IsNullOrEmpty(content)){
			return false;
		}
		Debug.Log("SlotMachine :: loadUserInfo :: found save data");
		
		JSONObject j = new JSONObject(content);
		_productInfo = j;
		
		
		
		return true;
	}
	
	/// <summary>
	/// When nothing is in memory, a new list is started without reading the file, so the save that
	/// follows writes only this record.
	/// </summary>
	public void AddProductInfo(JSONObject pdInfo){
		
		if(_productInfo == null){
			_productInfo = new JSONObject(JSONObject.Type.OBJECT);
			JSONObject js = new JSONObject(JSONObject.Type.ARRAY);
			js.Add(pdInfo);
			_productInfo.AddField("ProductList", js);
			SaveProductInfo();
		}else{
			_productInfo["ProductList"].Add(pdInfo);
			SaveProductInfo();
		}
		
	}
	
	public void SaveProductInfo(){
		if(_productInfo != null){
			Psss.writeToDisk(_productInfo.ToString(), Singleton<SlotUserManager>.Instance._userData.fileID +  "SMProductInfo.txt");
		}
	}

	/// <summary>
	/// Returns the transactionId of the first record whose orderId matches, or an empty string when
	/// there is no match or no file.
	/// </summary>
	public string SearchTransactionIDByOID(string orderID){

		string tempOID = string.Empty;
		string transactionID = string.Empty;

		if(_productInfo == null){
			if(!loadProductInfo()){
				return transactionID;
			}
		}

		if(_productInfo != null){
			
			for(int i = 0; i < _productInfo["ProductList"].list.Count; i ++){
				tempOID = Psss.removeQuotes (_productInfo["ProductList"][i]["orderId"].ToString());
				
				if(tempOID.CompareTo(orderID) == 0){
					transactionID = Psss.removeQuotes ( _productInfo["ProductList"][i]["transactionId"].ToString());
					
					return transactionID;
				}
			}
		}

		return transactionID;
	}
	
	/// <summary>
	/// Rebuilds the array with only the orderId and transactionId of each kept record, so any other
	/// fields are dropped. Every record matching orderID is removed.
	/// </summary>
	public void RemoveTransactionIDByOID(string orderID){
		
		string tempOID = string.Empty;
		string transactionID = string.Empty;
		
		if(_productInfo == null){
			if(!loadProductInfo()){
				return;
			}
		}
		
		if(_productInfo != null){

			JSONObject js = new JSONObject(JSONObject.Type.ARRAY);

			for(int i = 0; i < _productInfo["ProductList"].list.Count; i ++){
				tempOID = Psss.removeQuotes (_productInfo["ProductList"][i]["orderId"].ToString());
				transactionID = Psss.removeQuotes ( _productInfo["ProductList"][i]["transactionId"].ToString());

				JSONObject jstemp = new JSONObject(JSONObject.Type.OBJECT);
				jstemp.AddField("orderId", tempOID);
				jstemp.AddField("transactionId", transactionID);

				if(tempOID.CompareTo(orderID) != 0){
					js.Add(jstemp);
				}
			}

			// Removing the field first leaves a single ProductList once it is added back.
			_productInfo.RemoveField("ProductList");
			_productInfo.AddField("ProductList", js);
		}
	}
	
}
