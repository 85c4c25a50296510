/*
 * Fetches an ad configuration from a remote service and applies it to shared static state. getAds
 * is a coroutine that posts app details and the stored config id as JSON, then hands the reply
 * text to getAdsRet. getAdsRet wraps the reply in an RMD through getRMD and copies its rc into
 * ret. On rc 0 it reads data as XML: ParseWLXml fills AdsIds, the gameWLManager positions and its
 * GameWL entries. The XML is then saved to WL.wat and WLTAds.wltAds.DownloadImg is called.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Text;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Xml; 


public class AdsWL {
	
	public const string Server = "http://wl-service.example/game/gameWL";
	/// <summary>
	/// Sent as the "Test" field, as the string "True" or "False" from bool's ToString.
	/// </summary>
	public static bool bTest = false;
	public static string session = null;
	private void ResetRet(){
		ret = -1;
	}
	/// <summary>
	/// Set to -1 when a request starts and replaced by the reply's rc only once getAdsRet has the
	/// reply text.
	/// </summary>
	public static int ret = -1;
	/// <summary>
	/// Holds the last reply wrapped by getRMD, replaced on each call.
	/// </summary>
	public static RMD rmd = null;

	/// <summary>
	/// Expects a JSON object with rc, msg and data. Any exception is swallowed, so the returned RMD
	/// holds only the fields set before the failure; for example, rc may be set while msg and data
	/// are not.
	/// </summary>
	private RMD getRMD(string postRet){
		rmd = new RMD();
		try {
			Debug.Log(postRet);
			JsonData jd = JsonMapper.ToObject(postRet);
			rmd.setRc(int.Parse(jd["rc"].ToString()));
			rmd.setMsg(jd["msg"].ToString());
			rmd.setData(jd["data"]);
		} catch (Exception e) {
			
		}
		return rmd;
	}

	

	/// <summary>
	/// Being an IEnumerator, this runs as a coroutine, and the yield below splits the request from
	/// the handling of its result.
	/// </summary>
	public IEnumerator getAds(){
		
		ResetRet();
		
		Hashtable postData = new Hashtable();
		postData["ServerVersion"] = "1";
		postData["AppVersion"] = "1";
		postData["ApiLevel"] = "16";
		postData["PackageName"] = GameR.packageName;
		postData["Language"] = Application.systemLanguage;
		postData["Platform"] = "Android";
		// Sends the id stored by the last ParseWLXml run, or gameWLManager's starting value if
		// none has run yet.
		postData["AdsWLVersion"] = ""+gameWLManager.id;
		postData["Test"] = ""+bTest;
		string str_params = JsonMapper.ToJson(postData);
		
		byte[] post_data = Encoding.UTF8.GetBytes(str_params);
		
		WWW www_instance = new WWW ("http://wl-ads.example/game/gameWL",post_data);

		
		
		yield return www_instance;
		
		
		// On a network error the reply is only logged, so ret stays at -1 from ResetRet.
		if (www_instance.error!=null){
			Debug.Log(www_instance.error);
		}
		else {
			getAdsRet(www_instance.text);
		}
	}

	private void getAdsRet(string postRet){
		try {

			// getRMD also assigns the static rmd, so this assignment stores the same object again.
			rmd = getRMD(postRet);
			
			Debug.Log(rmd.rc);
			Debug.Log(rmd.msg);
			Debug.Log(rmd.data);
			ret = rmd.rc;

			// Only rc 0 changes the stored configuration; any other rc is recorded in ret alone.
			if(rmd.rc==0){
				string dataXml = rmd.data.ToString();
				ParseWLXml(dataXml);
				FileManager fileM = new FileManager();
				// The file is written only after ParseWLXml returns; if parsing throws, the catch
				// below skips both the save and the image download.
				fileM.SaveNativeFile(Encoding.Default.GetBytes(dataXml),fileM.PathForFile("WL.wat"));

				WLTAds.wltAds.DownloadImg();
			}

		} catch (Exception e) {
			
		}
	}

	public static GameWLManager gameWLManager = new GameWLManager();
	public static bool bUpdateImageToBtn = false;
	
	/// <summary>
	/// Requires a root element named game; if it is absent, root is null and reading ChildNodes
	/// throws to the caller. Elements with other names are ignored. Setting XmlResolver to null
	/// stops external resources from being resolved.
	/// </summary>
	public void ParseWLXml(string text)
	{
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(text);
		XmlNode root = doc.SelectSingleNode("game");
		XmlNodeList nodes=root.ChildNodes;

		foreach(XmlNode node in nodes)
		{
			if("id".Equals(node.Name)){
				Debug.Log(node.InnerText);
				// This parse has no try block, so a non-numeric id throws out of the whole method
				// and the remaining nodes are not read.
				gameWLManager.id = int.Parse(node.InnerText);
			}
			else if("admobbannerid".Equals(node.Name)){
				Debug.Log(node.InnerText);
				AdsIds.admobBannerId = node.InnerText.Trim();
			}
			else if("admobfullid".Equals(node.Name)){
				Debug.Log(node.InnerText);
				AdsIds.admobFullId = node.InnerText.Trim();
			}
			else if("unityid".Equals(node.Name)){
				Debug.Log(node.InnerText);
				AdsIds.unityId = node.InnerText.Trim();
			}
			else if("chartboostappid".Equals(node.Name)){
				Debug.Log(node.InnerText);
				AdsIds.chartboostAppId = node.InnerText.Trim();
			}
			else if("chartboostappsign".Equals(node.Name)){
				Debug.Log(node.InnerText);
				AdsIds.chartboostAppSign = node.InnerText.Trim();
			}
			else if("MenuShowPos".Equals(node.Name)){
				// Reads "x,y"; for "120, 45" x becomes 120 and y 45. Values after the second are
				// ignored, and a lone value sets only x. With "10,abc", x is set to 10 before the
				// parse of y throws, and y keeps its old value.
				try {
					string[] xyArray = node.InnerText.Split(',');
					for(int i=0; i<xyArray.Length; i++){
						if(i==0){
							gameWLManager.menuShowPos.x = int.Parse(xyArray[i].Trim());
						}
						else if(i==1){
							gameWLManager.menuShowPos.y = int.Parse(xyArray[i].Trim());
						}
					}
					Debug.Log(gameWLManager.menuShowPos);
				} catch (Exception e) {
					
				}
			}
			else if("StoreShowPos".Equals(node.Name)){
				try {
					string[] xyArray = node.InnerText.Split(',');
					for(int i=0; i<xyArray.Length; i++){
						if(i==0){
							gameWLManager.storeShowPos.x = int.Parse(xyArray[i].Trim());
						}
						else if(i==1){
							gameWLManager.storeShowPos.y = int.Parse(xyArray[i].Trim());
						}
					}
					Debug.Log(gameWLManager.storeShowPos);
				} catch (Exception e) {
					
				}
			}
			else if("PlayShowPos".Equals(node.Name)){
				try {
					string[] xyArray = node.InnerText.Split(',');
					for(int i=0; i<xyArray.Length; i++){
						if(i==0){
							gameWLManager.playShowPos.x = int.Parse(xyArray[i].Trim());
						}
						else if(i==1){
							gameWLManager.playShowPos.y = int.Parse(xyArray[i].Trim());
						}
					}
					Debug.Log(gameWLManager.playShowPos);
				} catch (Exception e) {
					
				}
			}
			else if("ExitShowPos".Equals(node.Name)){
				try {
					string[] xyArray = node.InnerText.Split(',');
					for(int i=0; i<xyArray.Length; i++){
						if(i==0){
							gameWLManager.exitShowPos.x = int.Parse(xyArray[i].Trim());
						}
						else if(i==1){
							gameWLManager.exitShowPos.y = int.Parse(xyArray[i].Trim());
						}
					}
					Debug.Log(gameWLManager.exitShowPos);
				} catch (Exception e) {
					
				}
			}
			else if("ads".Equals(node.Name)){
				// Each ad child builds a fresh GameWL, and other children are skipped. A missing
				// or unparsable item leaves that field at its default value.
				foreach(XmlNode ad in node){
					if("ad".Equals(ad.Name)){
						GameWL gameWL = new GameWL();
						foreach(XmlNode item in ad){
							if("adtype".Equals(item.Name)){
								try {
									gameWL.adtype = int.Parse(item.InnerText);
									Debug.Log(gameWL.bMenuShow);
								} catch (Exception e) {
									
								}
							}
							else if("name".Equals(item.Name)){
								gameWL.name = item.InnerText;
								Debug.Log(gameWL.name);
							}
							else if("package".Equals(item.Name)){
								gameWL.package = item.InnerText;
								Debug.Log(gameWL.package);
							}
							else if("img".Equals(item.Name)){
								gameWL.img = item.InnerText;
								Debug.Log(gameWL.img);
							}
							else if("filename".Equals(item.Name)){
								gameWL.filename = item.InnerText;
								Debug.Log(gameWL.filename);
							}
							else if("MenuShow".Equals(item.Name)){
								try {
									// bool.Parse ignores case and surrounding spaces, so "True"
									// and " false " both parse, while "1" throws and the field is
									// left unchanged.
									gameWL.bMenuShow = bool.Parse(item.InnerText);
									Debug.Log(gameWL.bMenuShow);
								} catch (Exception e) {
									
								}
							}
							else if("StoreShow".Equals(item.Name)){
								try {
									gameWL.bStoreShow = bool.Parse(item.InnerText);
									Debug.Log(gameWL.bStoreShow);
								} catch (Exception e) {
									
								}
							}
							else if("PlayShow".Equals(item.Name)){
								try {
									gameWL.bPlayShow = bool.Parse(item.InnerText);
									Debug.Log(gameWL.bPlayShow);
								} catch (Exception e) {
									
								}
							}
							else if("ExitShow".Equals(item.Name)){
								try {
									gameWL.bExitShow = bool.Parse(item.InnerText);
									Debug.Log(gameWL.bExitShow);
								} catch (Exception e) {
									
								}
							}
							else if("showinterval".Equals(item.Name)){
								try {
									gameWL.showinterval = int.Parse(item.InnerText);
									Debug.Log(gameWL.bExitShow);
								} catch (Exception e) {
									
								}
							}
							else if("showcount".Equals(item.Name)){
								try {
									gameWL.showcount = int.Parse(item.InnerText);
									Debug.Log(gameWL.showcount);
								} catch (Exception e) {
									
								}
							}
						}
						// The entry is added once all its items are read, even if some of them
						// failed to parse.
						gameWLManager.addGameWL(gameWL);
					}
				}
			}
		}
		
	}
	
}
