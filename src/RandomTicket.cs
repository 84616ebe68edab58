/*
 * Shows one of several ticket objects at random and decides whether taking it gives a
 * "LotteryTicket" or an "AdPoster". Start reads PlayerPrefs values and may show a first ticket.
 * OnFlyer hides that ticket, may show another, and passes the earlier choice to BaseGameManager.
 * The ad-paper buttons toggle adpaper_objs and forward the answer to the manager. Choose draws a
 * goods entry weighted by each entry's prob.
 */
using System.Linq;
using System;
using UnityEngine;
using System.Collections.Generic;

public class RandomTicket : MonoBehaviour {

	[Serializable]
	struct GoodsProb {
		public string name;
		public string upobj_name;
		public float prob;
	}

	[SerializeField]
	List<GoodsProb> goods;

	[SerializeField]
	List<GameObject> tickets;

	[SerializeField]
	List<GameObject> adpaper_objs;

	[SerializeField]
	List<int> ticket_app;
	[SerializeField]
	List<int> ticket_moreapp;

	public bool FirstTicket { get; set; }

	BaseGameManager manager;

	List<float> probs = new List<float>();

	void Awake() {

		prev_id = -1;

		// probs keeps the order of goods, so the index that Choose draws maps straight back into
		// goods.
		goods.ForEach (obj => probs.Add (obj.prob));
		tickets.ForEach (ticket => ticket.SetActive (false));
	}

	int ticket_appp;

	void Start() {
		// FirstTicket is true once the "初抽選券" pref is 1. ticket_appp defaults to 50 and is the
		// percent chance of a LotteryTicket in TicketChoose.
		FirstTicket = PlayerPrefs.GetInt ("初抽選券", 0) == 1;
		ticket_appp = PlayerPrefs.GetInt ("ticket_appp", 50);
		manager = Singleton<BaseGameManager>.Instance;
		TicketAppearance ();
	}

	//出現確率
	void TicketAppearance() {
		int prob = ticket_app[UnityEngine.Random.Range(0, ticket_app.Count)];
		// Random.Range(0, 100) returns 0 to 99, so a ticket is shown on 80 rolls in 100.
		if(UnityEngine.Random.Range(0, 100) >= 80){
			return;
		}
		TicketChoose ();
	}

	void TicketMoreAppearance() {
		int prob = ticket_moreapp[UnityEngine.Random.Range(0, ticket_moreapp.Count)];
		// A drawn prob of 20 shows another ticket when the roll is below 30, which is 30 rolls in
		// 100.
		if(UnityEngine.Random.Range(0, 100) >= prob + 10){
			return;
		}
		TicketChoose ();
	}

	//.整理券or広告紙
	int prev_id = -1;
	string upobj_name;
	void TicketChoose() {
		// Rerolls until the id differs from the last one; a single ticket is shown again.
		int id = UnityEngine.Random.Range (0, tickets.Count);
		while (tickets.Count > 1 && id == prev_id) {
			id = UnityEngine.Random.Range (0, tickets.Count);
		}
		tickets [id].SetActive (true);
		prev_id = id;

		//20店ステージは必ず整理券を配る.
		//実際にはサーバー転送の為、20店終了までに数少ない広告を配る
		if (!FirstTicket) {
			upobj_name = "LotteryTicket";
		}
		else {

			//現在配った枚数が10を超えた時
			//巡回店含めて10以上出現しなかったら
			if (manager != null && manager.TicketCount >= 10) {
				upobj_name = "AdPoster";
			}
			else {
				//初めて渡した時に広告か整理券かきめる
				if(UnityEngine.Random.Range(0, 100) < ticket_appp) {
					upobj_name = "LotteryTicket";
				}
				else {
					upobj_name = "AdPoster";
				}
			}
		}
	}

	/// <summary>
	/// もらうをクリック
	/// </summary>
	public void OnFlyer() {
		tickets [prev_id].SetActive (false);
		// upobj_name is copied first because TicketMoreAppearance may overwrite it for the next
		// ticket.
		string tapped = upobj_name;
		TicketMoreAppearance ();
		if (manager != null) { manager.OnFlyer(tapped); }
	}

	//広告紙いらないよ
	public void OnAdPaper() {
		adpaper_objs [0].SetActive (true);
		if (manager != null) { manager.OnAdPaper (); }
	}

	public void OnAdPaperYes() {
		adpaper_objs[0].SetActive(false);
		adpaper_objs[1].SetActive(true);
		if(manager != null) { manager.OnAdPaperButton(true); }
	}

	public void OnAdPaperNo() {
		adpaper_objs[0].SetActive(false);
		if(manager != null) { manager.OnAdPaperButton(false); }
	}

	public virtual void OnAdPaperClose() {
		adpaper_objs[1].SetActive(false);
		if(manager != null) { manager.OnAdPaperClose(); }
	}

	public bool IsButtonActive {
		get { return adpaper_objs[0].activeSelf; }
		set { adpaper_objs[0].SetActive(value); }
	}

	public string Choose() {
		int id = PublicMethod.Choose (probs.ToArray ());//10ステージクリア場合
		// The result joins the index, name and upobj_name with "=", so goods[2] gives
		// "2=name=upobj_name".
		return PublicMethod.StringBuild(id, "=", goods[id].name, "=", goods [id].upobj_name); 
	}

}
