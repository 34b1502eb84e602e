/*
 * Shows a scrollable ranking list that comes either from the server or, in local mode, from scores
 * saved on the device. Start sets the tab state and sends the first request; each tab tap goes
 * through SwitchTab, which updates the flags, toggles the filter objects and starts a JSON
 * request. LoadWebDataSuccess stores the parsed RankList and calls CreateIndexList, which clones
 * the template row once for each nonzero score. A message window covers loading and errors, and a
 * tap closes it only while touchFillter is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingManager : MonoBehaviour {

	private const int							indexMax = 100;
	/// <summary>
	/// Vertical spacing between cloned rows in local units; row n is placed n times this value
	/// below the template.
	/// </summary>
	private const float							indexHeight = 90f;

	//unityオブジェクト///
	
	//ローカル、グローバル、スター用　の　一番上のやつ
	public 	RankingIndex						indexOriginal;
	
	public 	UIPanel								dragPanel;
	public 	RankingManager.RankList				rankList;
	
	public 	GameObject							localFilter;
	public 	GameObject							worldFilter;
	public 	GameObject							starFilter;
	public 	GameObject							yesterdayFilter;
	public 	GameObject							todayFilter;
	public 	GameObject							allFillter;
	private	RankingManager.Period				period;
	public 	GameObject							periodGameobject;
	
	/// <summary>
	/// When true, CreateIndexList ignores the downloaded list and rebuilds rankList from the scores
	/// in SaveData.
	/// </summary>
	private bool								localFlag;
	
	//星ランキングを見るかどうか
	private	bool 								starRankingFlag;
	
	//通信用オペレーション
	private ObveZa.MonoBehaviour.WWW.Json.JsonOperation operation;

	
	//自分の順位
	public 	GameObject							selfRankGameObject;
	public 	UILabel								selfRankLabel;
	
	//メッセージウインド　　ランキングロード時とか
	public 	GameObject							messageWindow;
	public 	UILabel								messageText;
	public 	GameObject							touchFillter;
	
	public 	UIInput								uiInput;
	
	//ランキングデータ用のリスト
	private List<RankingIndex>					indexList = new List<RankingIndex>();
	
	
	//関係ないけどソート用
	private static Dictionary<string, int>		hu;

			
	/// ////////////  ///
	
	////クラス////
	[System.Serializable]
	public class	RankList{
	
		public	Rank[] rankList;
		public	int selfRank;
		
		[System.Serializable]
		public class Rank{
			public int rankNo;
			public int point;
			public string userName;
			public string countryCode;
			public string insertTime;
		}
	}
	
	private enum	Period{
		All
	,		Today
	,		Yesterday
	}
	
 	void	Awake () {
 		
 	}
	
	/// <summary>
	/// Rank returned by the server; zero or below is shown as out of range.
	/// </summary>
	private int selfRank=-1;
	
	
	/// //////////  ///
	
	void	Start (){
		StartIndexList();
		StartTab();
		
		StartMessageWindow();
		StartUserName();
	}
	
	void	Update (){
		UpdateMessageWindow();
	}
	
	private Vector3 vecTemp;
	
	
	//////////////////////
	
	//画面更新用
	private void	StartIndexList(){
		
	}
	
	public	void	CreateIndexList(){

		// Old clones are destroyed first, so repeated calls never stack rows on top of each other.
		for(int i = 0;i < indexList.Count;i++)ObveZa.Basic.GameObject.Destroy(indexList[i].gameObject);
		indexList.Clear();

		// The template must be active while it is cloned so that the copies start active; it is
		// hidden again at the end.
		if(!indexOriginal.gameObject.activeSelf)
		{
			indexOriginal.gameObject.SetActive(true);
		}
		
		if(localFlag)
		{
			
			// Local mode replaces rankList with a new one built from the saved scores in their
			// list order, and rankNo is the zero-based index.
			rankList = new RankList();
			
			List<Tbl_Score> scoreList = SaveData.instance.GetScore();
			
			rankList.rankList = new RankList.Rank[scoreList.Count];			
			
			for(int i=0;i<scoreList.Count;i++)
			{
				rankList.rankList[i] = new RankList.Rank();
				
				rankList.rankList[i].countryCode = scoreList[i].CountryCode;
				rankList.rankList[i].insertTime = scoreList[i].InsertTime;
				rankList.rankList[i].point = scoreList[i].Score;
				rankList.rankList[i].userName = scoreList[i].Name;
				rankList.rankList[i].rankNo = i;
			}

		}
	
		string startNum = starRankingFlag?
			"":
			"";
		
		string afterStarNum = starRankingFlag?
			"pt":
			"pt";
		
		
		for(int i=0;i<rankList.rankList.Length;i++)
		{
			//0点の人は捨てる
			if(rankList.rankList[i].point == 0)
				continue;
			
			GameObject newobj =	
				Instantiate(indexOriginal.gameObject)	as GameObject;
			
			// Clones share the template's parent, position and scale, so only y differs once the
			// row is placed below.
			newobj.transform.parent = indexOriginal.transform.parent;
			newobj.transform.localPosition = indexOriginal.transform.localPosition;
			newobj.transform.localScale = indexOriginal.transform.localScale;
			
			// Rows are counted apart from i, so a skipped zero-point entry leaves no gap.
			int row = indexList.Count;
			indexList.Add(newobj.GetComponent<RankingIndex>());
			
			if(rankList.rankList[i] != null)
			{
				//名前
				indexList[row].playerName.text = rankList.rankList[i].userName;
				//順位
				indexList[row].rank.text = (row + 1) + "th";
				//日付
				indexList[row].date.text = rankList.rankList[i].insertTime;
				//得点
				indexList[row].point.text = startNum + rankList.rankList[i].point + afterStarNum;
				//国名
				indexList[row].country.text = rankList.rankList[i].countryCode;
				//国旗スプライト
				indexList[row].countrySprite.spriteName = rankList.rankList[i].countryCode.ToLower();
			}
			
			//////////
			
			vecTemp = indexList[row].transform.localPosition;
			// Example: the third kept entry has row 2, so it sits 2 × 90 = 180 units below the
			// template.
			vecTemp.y = indexOriginal.transform.localPosition.y - (row * indexHeight);
			indexList[row].transform.localPosition = vecTemp;
		}
	
		// Hiding the template keeps it out of the visible list while it stays available for the
		// next rebuild.
		indexOriginal.gameObject.SetActive(false);
	}
	
	//////////////////////
	
	//タブの初期化
	private void StartTab(){
		// The first state is Today on the star ranking; the empty tab name matches no case, so
		// SwitchTab only refreshes the filters and loads.
		period = Period.Today;
		starRankingFlag = true;
		SwitchTab("");
	}
	
	//フィルター用	
	private void SwitchTab(string tabName){
		
		// A known tab returns early when it is already selected, so no request is sent; period
		// tabs are also ignored in local mode, and any other name falls through with the state
		// unchanged.
		switch(tabName)
		{
				case "Local":
					if(localFlag)
						return;
					else
					localFlag = true;
				break;
				
				case "Star":
					if(starRankingFlag && !localFlag)
						return;
					else
					starRankingFlag = true;
					localFlag = false;
				break;
				
				case "World":
					if(!starRankingFlag && !localFlag)
						return;
					else
					starRankingFlag = false;
					localFlag = false;
				break;
				
				case "Yesterday":
					if(localFlag || period == Period.Yesterday)
						return;
					else
					period = Period.Yesterday;
				break;
				
				case "Today":
					if(localFlag || period == Period.Today)
						return;
					else
					period = Period.Today;
				break;
				
				case "All": 
					if(localFlag || period == Period.All)
						return;
					else
					period = Period.All;
				break;
		}
		

		// The selected ranking's filter is hidden and the other one is shown; periodGameobject is
		// shown in both branches.
		if(starRankingFlag)
		{
			if(starFilter.activeSelf)
				starFilter.SetActive(false);
			
			if(!worldFilter.activeSelf)
				worldFilter.SetActive(true);
			
			if(!periodGameobject.activeSelf)
				periodGameobject.SetActive(true);
			
			if(selfRankGameObject.activeSelf)
				selfRankGameObject.SetActive(true);
		}
		else
		{
			if(!starFilter.activeSelf)
				starFilter.SetActive(true);
			
			if(worldFilter.activeSelf)
				worldFilter.SetActive(false);
			
			if(!periodGameobject.activeSelf)
				periodGameobject.SetActive(true);
			
			if(selfRankGameObject.activeSelf)
				selfRankGameObject.SetActive(true);
		}
		
		// period
		if(period == Period.Yesterday)
		{
			// For each period button, its filter is hidden while that period is selected and shown
			// otherwise.
			if(yesterdayFilter.activeSelf)
				yesterdayFilter.SetActive(false);
		}
		else
		{
			if(!yesterdayFilter.activeSelf)
				yesterdayFilter.SetActive(true);
		}
		
		if(period == Period.Today)
		{
			if(todayFilter.activeSelf)
				todayFilter.SetActive(false);
		}
		else
		{
			if(!todayFilter.activeSelf)
				todayFilter.SetActive(true);
		}
		
		if(period == Period.All)
		{
			if(allFillter.activeSelf)
				allFillter.SetActive(false);
		}
		else
		{
			if(!allFillter.activeSelf)
				allFillter.SetActive(true);
		}

		// Local mode still sends one of these requests, and the reply triggers the rebuild from
		// saved scores.
		if(!starRankingFlag)
		{
			LoadWebDataBig();
		}
		else
		{
			LoadWebDataSmall();
		}
	}
	
	//////////////////////
	
	//通信用
	private void LoadWebDataBig(){
		// period is sent as the enum's integer value (All 0, Today 1, Yesterday 2), so reordering
		// Period changes the request; this world request uses battle_category 1.
		operation = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
			ObveZa.MonoBehaviour.WWW.Json.URL.LoadRankingList, 
			LoadWebDataSuccess, 
			LoadWebDataFailure,
			null,
				
				
			"device_id",Global.deviceId,
			"country_code",Global.country,
			"period",((int)period).ToString(),
			"battle_category","1",
			"sort_type","2");
			// The touch filter is made active, so a tap cannot dismiss the loading message.
			operation.Start();
			
			OpenMessageWindow("Loading...",true);
	}
	
	private void LoadWebDataSmall(){
		// Same request as LoadWebDataBig except that battle_category is 0, for the star ranking.
		operation = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
			ObveZa.MonoBehaviour.WWW.Json.URL.LoadRankingList,
			LoadWebDataSuccess, 
			LoadWebDataFailure,
			null,
				
			"device_id",Global.deviceId,
			"country_code",Global.country,
			"period",((int)period).ToString(),
			"battle_category","0",
			"sort_type","2");
			operation.Start();
			
			OpenMessageWindow("Loading...",true);
	}
	
	//ランキングのロードが終わり、リストを更新	
	private void LoadWebDataSuccess(ObveZa.MonoBehaviour.WWW.Json.JsonOperation operation){
		// A null parse is shown as a failure, which the next tap closes; the old list stays.
		if(operation.GetJson<RankList>() == null)
		{
			LoadWebDataFailure(operation);
			return;
		}
		
		rankList = operation.GetJson<RankList>();
		
		selfRank = rankList.selfRank;
		
		// Japanese devices get a Japanese label; elsewhere the rank also needs a positive
		// WorldManager.getStageStarsNumAll() to be shown.
		if(Global.country == "JP")
		{
			//自分の順位
			if(selfRank > 0)
				selfRankLabel.text = "現在の順位 : [FFFF22]" + selfRank + "位";
			else
				selfRankLabel.text = "現在の順位 : [FFFF22]圏外";
		}
		else
		{
			//自分の順位
			if(selfRank > 0 && WorldManager.getStageStarsNumAll() > 0)
				selfRankLabel.text = "Your rank : [FFFF22]" + selfRank;
			else
				selfRankLabel.text = "Your rank : [FFFF22]out of range";
		}
		
		operation = null;

		// The list is rebuilt only after rankList and the rank label have been updated.
		CreateIndexList();
		
		CloseMessageWindow();
		
		// Sets the clip y to 15 and puts the panel back at the origin, so the scroll view starts
		// at its beginning for the new list.
		dragPanel.clipRange = new Vector4(dragPanel.clipRange.x,15,dragPanel.clipRange.z,dragPanel.clipRange.w);
		dragPanel.transform.localPosition = Vector3.zero;
	}
	
	private void LoadWebDataFailure(ObveZa.MonoBehaviour.WWW.Json.JsonOperation operation){
		// The filter is hidden here, so the next mouse-up closes the error through
		// UpdateMessageWindow.
		OpenMessageWindow("Network error",false);
	}
	
	/// ///////////  ///
	
	//メッセージウインドウ
	private void	StartMessageWindow(){
		CloseMessageWindow();
	}
	
	/// <summary>
	/// Checks every frame for mouse button 0 going up; a tap closes the window only while
	/// touchFillter is inactive.
	/// </summary>
	private void	UpdateMessageWindow(){
		
		if(!touchFillter.activeSelf)
			if(Input.GetMouseButtonUp(0))
				CloseMessageWindow();
	}
	
	private void	OpenMessageWindow(string message,bool fillterFlag){
		if(!messageWindow.activeSelf)
			messageWindow.SetActive(true);
		
		// fillterFlag true blocks tap-to-close, and false allows it.
		if(touchFillter.activeSelf != fillterFlag)
			touchFillter.SetActive(fillterFlag);
		
		messageText.text = message;
		
	}
	
	/// <summary>
	/// Closing also reactivates touchFillter, so tap-to-close stays off until a message opens with
	/// fillterFlag false.
	/// </summary>
	private void	CloseMessageWindow(){
		if(messageWindow.activeSelf)
			messageWindow.SetActive(false);
		
		if(!touchFillter.activeSelf)
			touchFillter.SetActive(true);
	}
	
	/// /////////////////////  ///
		
	//一時保存データをロードする
	private void	StartUserName(){
		uiInput.text = SaveData.instance.data.userName;
	}
	
	//ユーザーネームをセーブ
	private void	SaveUserName(){
		SaveData.instance.data.userName = uiInput.text;
		SaveData.instance.Save();
		MainManager.instance.InitUserStatus();
	}
	
	//戻る
	private void	TouchBackButton(){
		// Set by the caller before loading this scene to choose which screen Back returns to; used once.
		if(stageSelectToRankingFlag)
		{
			stageSelectToRankingFlag = false;
			// Clearing the flag first means a later Back press goes to ModeSelect unless the
			// caller sets the flag again.
			SceneManager2.instance.Load("StageSelect000");
		}
		else
		{
			SceneManager2.instance.Load("ModeSelect");
		}
	}
	
	//ステージセレクト
	public	static	bool	stageSelectToRankingFlag;
}
