// What every stage scene shares: the stage's manager with its helpers, the rooms of the three
// locations (自宅, 商店街, 福引) with the common objects BaseGameManager handles, the close-ups, the
// tool bar and menu, the items, the text window and the clear screen. A stage adds its own parts
// to what Build returns.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using App.UI;
using static GameHost.Build;

namespace GameHost
{
	/// <summary>
	/// Stage code calls Build&lt;T&gt;, adds its own parts through Thing, Up, UpThing, Dials, Shut
	/// and Deco, and calls Finish once its room objects are in place. The fields below carry state
	/// from one build step to a later one.
	/// </summary>
	public class StageScene
	{
		//福引の景品（RandomTicketの並びはBaseGameManagerのgoods_nameと同じ）と、そのアップ画面
		static readonly string[] Prizes = CollectionScene.Prizes;
		static readonly string[] PrizeUps = { "PrizeTuna", "PrizeYogurt", "PrizeMeat", "PrizeEgg", "PrizeTissue" };

		public BaseGameManager Manager { get; private set; }
		public StageGroup Group { get; private set; }
		public UpScreenGroup UpScreen { get; private set; }
		public GameObject UI { get; private set; }
		/// <summary>
		/// Keyed by room tag and filled by BuildRooms. Room, Thing and Shut all index it directly,
		/// so an unknown tag throws KeyNotFoundException.
		/// </summary>
		readonly Dictionary<string, GameObject> rooms = new Dictionary<string, GameObject>();
		/// <summary>
		/// Counts the close-ups made so far, so that each new one sits 0.01 further toward the
		/// camera.
		/// </summary>
		int upcount;
		/// <summary>
		/// Both are set in BuildToolBarAndMenu and read by BuildStageClear, so the share screen
		/// must be built first.
		/// </summary>
		Share share;
		GameObject shareclose;

		/// <summary>The room of that tag.</summary>
		public GameObject Room(string tag) { return rooms[tag]; }

		/// <summary>A stage object in a room: found by StageGroup.GetStageObject, tapped by name.</summary>
		public GameObject Thing(string room, string name, Action<GameObject> onClick, bool active = true)
		{
			// The object goes at the stage depth with a tap collider. StageObjEvent is added
			// whether or not there is a handler.
			GameObject go = Tappable(Obj(name, rooms[room], active), ZStage);
			Add<StageObjEvent>(go);
			// A null handler leaves the object untappable, as with the blanket or Kerotan's
			// muffler. The lambda hands the handler the object itself, so handlers can read its
			// transform or renderer.
			if (onClick != null) OnClick(go, () => onClick(go));
			return go;
		}

		/// <summary>A close-up: its back swallows taps to the room, and it has a close button. Later ones lie in front.</summary>
		public GameObject Up(string name)
		{
			// The post-increment puts the first close-up exactly at ZUp. The third gets upcount 2,
			// so it sits at ZUp - 0.02, in front of the earlier two.
			float z = ZUp - 0.01f * upcount++;
			GameObject up = Blocker(name, UpScreen.gameObject, z, false);
			// The close button lies half a step in front of the close-up's back, so the back does
			// not swallow its taps.
			Button("アップを閉じる", up, z - 0.005f, UpScreen.OnUpScreenClose);
			return up;
		}

		/// <summary>Something to tap inside a close-up.</summary>
		public GameObject UpThing(GameObject up, string name, Action onClick, bool active = true)
		{
			// Uses the close-up's world z rather than its index, so a thing made inside a part
			// placed by Part or by hand still lies in front of that close-up.
			return Button(name, up, up.transform.position.z - 0.005f, onClick, active);
		}

		/// <summary>A lock's dials LockPanel1, LockPanel2, … in a close-up: each a sprite, tapped to turn.</summary>
		public UISprite[] Dials(GameObject up, string sprite, params Action[] taps)
		{
			var dials = new UISprite[taps.Length];
			// Names run LockPanel1, LockPanel2 and so on from the first action. Every dial gets
			// the same sprite, and callers change single entries afterwards, as stages 18 and 21
			// do. An empty taps list gives an empty array.
			for (int i = 0; i < taps.Length; i++) (dials[i] = Add<UISprite>(UpThing(up, "LockPanel" + (i + 1), taps[i]))).spriteName = sprite;
			return dials;
		}

		/// <summary>A shared piece of furniture that starts shut: its opened picture is off.</summary>
		public void Shut(string room, string name)
		{
			rooms[room].transform.Cast<Transform>().First(t => t.name == name).GetComponent<SpriteRenderer>().enabled = false;
		}

		/// <summary>A lock's answer marks: DecoAnswer lights the first when the answer is wrong, the second when right.</summary>
		public static void Deco(GameObject parent)
		{
			// The order of the names fixes the indices: the cross (バツ) is decos[0] and the circle
			// (マル) is decos[1], matching which one DecoAnswer lights.
			DecoAnswer deco = Obj<DecoAnswer>("DecoAnswer", parent);
			Set(deco, "decos", new[] { "バツ_off", "マル_off" }.Select(name =>
			{
				UISprite sprite = Obj<UISprite>(name, deco.gameObject);
				sprite.spriteName = name;
				return sprite;
			}));
		}

		/// <summary>What NGUI's event trigger calls on a press, on each move of a drag and when the drag ends.</summary>
		public class Drags : MonoBehaviour
		{
			/// <summary>
			/// Any action left null is simply skipped, so a block can have a press and drag handler
			/// but no drag-start handler.
			/// </summary>
			public Action onpress, ondragstart, ondrag, ondragend;

			/// <summary>
			/// NGUI sends OnPress both on press (true) and on release (false). Only the press is
			/// passed on.
			/// </summary>
			void OnPress(bool pressed) { if (pressed && onpress != null) onpress(); }
			void OnDragStart() { if (ondragstart != null) ondragstart(); }
			/// <summary>
			/// The drag delta is dropped: handlers read positions themselves if they need them.
			/// </summary>
			void OnDrag(Vector2 delta) { if (ondrag != null) ondrag(); }
			void OnDragEnd() { if (ondragend != null) ondragend(); }
		}

		/// <summary>
		/// T is the stage's manager type. Callers cast Manager back to T to reach its
		/// stage-specific handlers.
		/// </summary>
		public static StageScene Build<T>() where T : BaseGameManager
		{
			var scene = new StageScene();
			scene.BuildAll<T>();
			return scene;
		}

		void BuildAll<T>() where T : BaseGameManager
		{
			// The tags are what lookups by tag, such as Unity's Camera.main, rely on to find these
			// cameras.
			Obj<Camera>("Main Camera").gameObject.tag = "MainCamera";
			Obj<Camera>("UICamera").gameObject.tag = "UICamera";

			// The order matters here. Manager exists before rooms so their handlers can capture
			// it. Close-ups come before BuildManagerParts, which looks up AdPoster.
			// BuildToolBarAndMenu sets share and shareclose for BuildStageClear.
			Manager = Obj<T>("GameManager");
			UI = Obj("UI");
			BuildRooms();
			BuildUpScreens();
			BuildManagerParts();
			BuildToolBarAndMenu();
			BuildItems();
			BuildTextWindow();
			BuildStageClear();
		}

		//==============================
		// Rooms
		//==============================

		void BuildRooms()
		{
			Group = Obj<StageGroup>("StageGroup");
			// A blocker tagged ObjColl is added at ZObjColl under the stage group.
			GameObject objcoll = Blocker("ObjColl", Group.gameObject, ZObjColl);
			objcoll.tag = "ObjColl";

			//同じ場所の部屋は並べる（名前順がグループの順）
			string[][] layout =
			{
				new[] { "自宅", "居間", "台所", "玄関", "おかあちゃんの部屋", "ぼくの部屋1" },
				new[] { "商店街", "商店街通り", "八百屋さん", "魚屋さん", "薬屋さん" },
				new[] { "福引", "福引屋さん" },
			};
			// One counter runs across all three locations, so group names are 01居間 through
			// 05ぼくの部屋1, then 06商店街通り to 09薬屋さん, then 10福引屋さん. The d2 format keeps name order equal
			// to this order once the count passes 9.
			int order = 0;
			foreach (string[] location in layout)
			{
				// The first entry of each row is the location name, stored as _location, not a
				// room.
				foreach (string tag in location.Skip(1))
				{
					// Room groups start inactive.
					StageEventGroup group = Obj<StageEventGroup>(string.Format("{0:d2}{1}", ++order, tag), Group.gameObject, false);
					Set(group, "_location", location[0]);
					Set(group, "_tag", tag);
					GameObject bg = Obj(tag + "の背景", group.gameObject);
					bg.tag = "BackGround";
					Add<SpriteRenderer>(bg);
					MakeBackground(bg);
					Set(group, "background", bg.transform);
					// Tags are unique across all locations. A repeated tag would replace the
					// earlier room here.
					rooms[tag] = group.gameObject;
				}
			}

			// A local copy of Manager is what the lambdas below capture.
			BaseGameManager m = Manager;
			//自宅
			Thing("居間", "テレビ", o => m.OnTextTV());
			// The renderer is added after Thing returns. The lambda only looks it up when tapped,
			// so it finds the renderer.
			Thing("居間", "テレビの下の棚", o => m.OnTVDownShelf(o.GetComponent<SpriteRenderer>())).AddComponent<SpriteRenderer>();
			Thing("居間", "テーブル", o => m.OnLivingRoomTable(o.transform));
			Thing("居間", "座布団", o => m.OnLivingRoomZabuton(o.transform));
			Thing("居間", "押入れ", o => m.UpArmoire());
			Thing("居間", "ブランケット", null, false);
			Thing("台所", "台所の水道", o => m.OnKitchenFaucet());
			Thing("台所", "台所の棚", o => m.OnKitchenShelf(o.GetComponent<SpriteRenderer>())).AddComponent<SpriteRenderer>();
			Thing("玄関", "玄関のドア", o => m.OnEntrancewayDoor());
			Thing("おかあちゃんの部屋", "おかあちゃん", o => m.OnTextOkatyan());
			GameObject light = Obj("部屋の明かり", rooms["おかあちゃんの部屋"]);
			// Both variables are declared first so each lambda can name both objects. They are
			// assigned before any tap can run. The opened curtain starts hidden.
			GameObject curtain = null, opened = null;
			curtain = Thing("おかあちゃんの部屋", "カーテン", o => m.OnOkatyanCurtain(curtain, opened, light));
			opened = Thing("おかあちゃんの部屋", "開いたカーテン", o => m.OnOkatyanCurtain(curtain, opened, light), false);
			GameObject carpet = null, rolled = null;
			carpet = Thing("ぼくの部屋1", "じゅうたん", o => m.OnBokuRoomCarpet(carpet, rolled));
			rolled = Thing("ぼくの部屋1", "めくれたじゅうたん", o => m.OnBokuRoomCarpet(carpet, rolled), false);

			//商店街
			Thing("商店街通り", "ポスト", o => m.UpPost());
			Thing("商店街通り", "ケロちゃん", o => m.UpKerotan());
			Thing("商店街通り", "ケロタンのマフラー", null, false);
			Thing("商店街通り", "脱出アイコン", o => m.OnUpEscapeIcon());
			Thing("商店街通り", "福引会場へ", o => m.OnLotteryShop());
			Thing("商店街通り", "自宅へ", o => m.OnHome());
			Thing("八百屋さん", "八百屋さん", o => m.OnTextYaoya());
			Thing("魚屋さん", "魚屋さん", o => m.OnTextSakanaya());
			Thing("魚屋さん", "マグロの看板", o => m.UpMaguro());
			Thing("魚屋さん", "サンマ", o => m.OnFishShopSanma(o.transform));
			Thing("魚屋さん", "ヒラメ", o => m.OnFishShopHiraki(o.transform));
			Thing("魚屋さん", "イカ", o => m.OnFishShopIka(o.transform));
			Thing("魚屋さん", "タコ", o => m.OnFishShopTako(o.transform));
			Thing("薬屋さん", "薬屋さん", o => m.OnTextKusuriya());
			Thing("薬屋さん", "薬屋の引き出し", o => m.OnKusuriyaBox(o.GetComponent<SpriteRenderer>())).AddComponent<SpriteRenderer>();

			//福引
			Thing("福引屋さん", "福引会場のおじさん", o => m.OnTextFukubikiya());
			Thing("福引屋さん", "ガラガラ", o => m.OnLotteryMachine());
			Thing("福引屋さん", "福引のポスター", o => m.OnLotteryPoster());
			Thing("福引屋さん", "商店街へ", o => m.OnShop());
		}

		/// <summary>The room's background: tapping where nothing else is gives the tap effect.</summary>
		void MakeBackground(GameObject bg)
		{
			Tappable(bg, ZBack);
			// A very large collider lets the background take any tap that nothing in front of it
			// catches. ZBack places it behind everything else.
			bg.GetComponent<BoxCollider2D>().size = new Vector2(100000, 100000);
			BaseGameManager m = Manager;
			OnClick(bg, () => m.OnBackGround());
		}

		//==============================
		// Close-ups
		//==============================

		void BuildUpScreens()
		{
			UpScreen = Obj<UpScreenGroup>("UpScreen");
			BaseGameManager m = Manager;
			// Creation order sets depth: these shared close-ups lie behind any a stage adds after
			// Build.
			Up("Armoire");
			Up("Post");
			// The muffler child starts hidden inside the Kerotan close-up.
			Obj("KerotanMuffler", Up("Kerotan"), false);
			Up("Maguro");
			Up("LotteryPoster");
			Up("EscapeIcon");
			BuildAdWebView();
			// The start button starts hidden.
			UpThing(Up("LotteryMachine"), "LotteryStart", m.OnLotteryStart, false);
			Up("LotteryTicket");
			Up("AdPoster");
			foreach (string up in PrizeUps) Up(up);
			//抽選玉はアップ画面をまたいで出る
			UISprite ball = Obj<UISprite>("LotteryBall", UpScreen.gameObject, false);
			// The ball hangs under the close-up group, not under any single close-up. At ZUp - 0.5
			// it lies in front of every close-up until fifty have been made.
			ball.transform.position = new Vector3(0, 0, ZUp - 0.5f);
		}

		/// <summary>The ad web view's link, shown while the web view is, and the confirmation it opens.</summary>
		void BuildAdWebView()
		{
			ActAdConfirmation confirmation = Obj<ActAdConfirmation>("広告の確認", UI, false);
			// The confirmation's blocker sits at ZPrompt - 0.2 and its buttons at ZPrompt - 0.3.
			// The ad link below, at ZPrompt + 0.2, lies behind prompts.
			MakeBlocker(confirmation.gameObject, ZPrompt - 0.2f);
			Set(confirmation, "bg", Obj<UI2DSprite>("確認の背景", confirmation.gameObject));
			Button("リンクを開く", confirmation.gameObject, ZPrompt - 0.3f, confirmation.OnYes);
			Button("開かない", confirmation.gameObject, ZPrompt - 0.3f, confirmation.OnClose);
			// The link is assigned in the same statement that adds the component, before any
			// Update can read it.
			Add<AdWebView>(UI).link = Button("広告のリンク", UI, ZPrompt + 0.2f, () => CommonWebView.OnLink(confirmation), false);
		}

		/// <summary>The ad web view, which the ad service draws over the game: its link can be tapped while it shows.</summary>
		public class AdWebView : MonoBehaviour
		{
			public GameObject link;

			/// <summary>
			/// Runs every frame, so the link follows the web view's visibility with no other code
			/// toggling it.
			/// </summary>
			void Update() { link.SetActive(CommonWebView.IsShow); }
		}

		//==============================
		// The manager's helpers
		//==============================

		void BuildManagerParts()
		{
			GameObject root = Manager.gameObject;

			InputEventTrigger input = Obj<InputEventTrigger>("InputEventTrigger", root);
			Set(input, "effect", Obj("タップエフェクト", input.gameObject, false));

			StageFade stagefade = Obj<StageFade>("StageFade", root);
			Set(stagefade, "bgfade", Obj<SpriteRenderer>("StageFadeBG", stagefade.gameObject));

			Obj<BackGroundEffect>("BackGroundEffect", root);

			//青い鳥（しばらくすると背景に出てくる）
			BlueBird bird = Obj<BlueBird>("青い鳥", root);
			Add<SpriteRenderer>(bird.gameObject);
			Set(bird, "anima", Add<Animator>(bird.gameObject));
			Set(bird, "kirakira", Obj<ParticleSystem>("キラキラ", bird.gameObject));
			Add<BirdClip>(bird.gameObject);

			//チラシと広告チラシ
			RandomTicket ticket = Obj<RandomTicket>("RandomTicket", root);
			// Each goods entry gets the same weight of 20 and the close-up at the same index.
			Set(ticket, "goods", Prizes.Select((name, i) => Fields("name", name, "upobj_name", PrizeUps[i], "prob", 20f)));
			Set(ticket, "tickets", new[]
			{
				Thing("福引屋さん", "チラシ1", o => ticket.OnFlyer()),
				Thing("福引屋さん", "チラシ2", o => ticket.OnFlyer()),
			});
			UpThing(UpScreenGroup.GetUpObject("AdPoster"), "広告チラシ", ticket.OnAdPaper);
			GameObject prompt = Blocker("広告を見る？", UI, ZPrompt, false);
			Button("はい", prompt, ZPrompt - 0.1f, ticket.OnAdPaperYes);
			Button("いいえ", prompt, ZPrompt - 0.1f, ticket.OnAdPaperNo);
			GameObject adpanel = Blocker("広告", UI, ZPrompt, false);
			Button("広告を閉じる", adpanel, ZPrompt - 0.1f, ticket.OnAdPaperClose);
			// Both the prompt and the ad panel start hidden at the same depth, stored in this
			// order.
			Set(ticket, "adpaper_objs", new[] { prompt, adpanel });
			Set(ticket, "ticket_app", new[] { 50 });
			Set(ticket, "ticket_moreapp", new[] { 30 });

			//おかあちゃんの部屋の窓
			BaseGameManager m = Manager;
			// windowtween is declared null first so the tap handler can capture it. It is assigned
			// on the next lines, before any tap.
			TweenPosition windowtween = null;
			GameObject windowobj = Thing("おかあちゃんの部屋", "窓", o => m.OnOkatyanWindow(windowtween));
			windowtween = Add<TweenPosition>(windowobj);
			windowtween.enabled = false;
			windowtween.duration = 0.5f;
			// The window's position at build time is the first point, and a point 10 units above
			// it is the second.
			Vector3 open = windowobj.transform.localPosition;
			TweenWindow window = Obj<TweenWindow>("TweenWindow", root);
			Set(window, "tweenpos", windowtween);
			Set(window, "points", new[] { open, open + new Vector3(0, 10, 0) });
		}

		/// <summary>
		/// The blue bird's run, which the engine's animation would play: its end event fires three seconds
		/// after the run starts. Nothing waits for it, so the bird is seen until then.
		/// </summary>
		public class BirdClip : MonoBehaviour
		{
			/// <summary>
			/// -1 means no timer is running.
			/// </summary>
			float end = -1;

			void Update()
			{
				// The `!= true` test also returns when CurrentState is null.
				if (GetComponent<Animator>().CurrentState?.EndsWith("方向アニメーション") != true) return;
				// The first frame spent in the run state starts a three-second timer. Later frames
				// only check whether it has passed.
				if (end < 0) end = Time.time + 3f;
				else if (Time.time >= end)
				{
					// The timer is reset before CompletedDestroy so a later run starts a fresh
					// three seconds.
					end = -1;
					GetComponent<BlueBird>().CompletedDestroy();
				}
			}
		}

		//==============================
		// Tool bar, menu, share
		//==============================

		void BuildToolBarAndMenu()
		{
			UIManager ui = Add<UIManager>(UI);
			ToolBar toolbar = Obj<ToolBar>("ToolBar", UI);
			Menu menu = Obj<Menu>("Menu", UI);
			Set(ui, "toolbar", toolbar);
			Set(ui, "menu", menu);

			GameObject top = Obj("上段", toolbar.gameObject);
			GameObject menubutton = Button("メニュー", top, ZBar, menu.OnMenu);
			Set(toolbar, "top", Fields("obj", top, "ticketcount", Label("抽選券の枚数", top, "0")));
			Set(toolbar, "collectionmark", Obj("コレクション追加マーク", top, false));
			GameObject bottom = Obj("下段", toolbar.gameObject);
			Set(toolbar, "bottom", bottom);
			Set(toolbar, "leftarrow", Button("左", bottom, ZArrows, toolbar.OnLeftArrow));
			Set(toolbar, "rightarrow", Button("右", bottom, ZArrows, toolbar.OnRightArrow));

			share = Obj<Share>("Share", UI);

			//メニュー（開くと下から出てくる）
			GameObject menuobj = Obj("メニュー画面", menu.gameObject);
			// The menu slides from 3000 units below to its place in 0.3 seconds. The tween stays
			// disabled until the menu starts it.
			TweenPosition slide = Add<TweenPosition>(menuobj);
			slide.enabled = false;
			slide.from = new Vector3(0, -3000, 0);
			slide.to = Vector3.zero;
			slide.duration = 0.3f;
			Set(menu, "menuobj", menuobj);
			Set(menu, "menubgcoll", Blocker("メニュー背景", menu.gameObject, ZMenuBack));
			Set(menu, "closebutton", Button("メニューを閉じる", menuobj, ZMenu, menu.OnMenuClose));
			Set(menu, "stage_label", Label("ステージ番号", menuobj));
			Button("ヒント", menuobj, ZMenu, menu.OnHint);
			Button("遊び方", menuobj, ZMenu, menu.OnTutorial);
			Button("タイトルへ", menuobj, ZMenu, menu.OnTitle);
			Button("ステージセレクトへ", menuobj, ZMenu, menu.OnStageSelect);
			Button("不具合報告", menuobj, ZMenu, menu.OnReport);
			Button("LINEスタンプ", menuobj, ZMenu, menu.OnLineStamp);
			Button("おすすめアプリ", menuobj, ZMenu, menu.OnMoreApp);
			Button("スクリーンショット", menuobj, ZMenu, share.OnScreenShot);
			Set(menu, "snspr", new[] { Obj("自社PR1", menuobj, false), Obj("自社PR2", menuobj, false) });
			Set(menu, "snsicons", new[] { Button("SNSで共有", menuobj, ZMenu, share.OnSNS, false) });
			Set(menu, "notification", Obj("メニューNEW", menubutton, false));

			HintWebView hint = Obj<HintWebView>("ヒント画面", menu.gameObject);
			GameObject hintframe = Blocker("ヒント枠", hint.gameObject, ZTutorial, false);
			Button("ヒントを閉じる", hintframe, ZTutorial - 0.1f, menu.OnHintClose);
			Set(hint, "frame", hintframe);
			Set(menu, "hint", hint);

			Tutorial tutorial = Obj<Tutorial>("遊び方画面", menu.gameObject);
			GameObject tutorialbody = Blocker("遊び方の説明", tutorial.gameObject, ZTutorial, false);
			Set(tutorial, "body", tutorialbody);
			// Three pages, each a label numbered from 1, wrapped as Page objects.
			Set(tutorial, "pages", Enumerable.Range(1, 3).Select(i => Add<Page>(Label("説明" + i, tutorialbody, "遊び方の説明（" + i + "ページ目）").gameObject).gameObject));
			Button("説明の次へ", tutorialbody, ZTutorial - 0.1f, tutorial.OnNext);
			Set(menu, "tutorial", tutorial);

			//スクリーンショットとシェア
			Set(share, "uicoll", Blocker("シェア背景", share.gameObject, ZShare));
			Set(share, "menu", menu);
			GameObject shot = Obj("スクリーンショット画面", share.gameObject, false);
			Button("ClipBoard", Obj("Frame", shot), ZShare - 0.1f, share.OnClipBoardCopy);
			Button("スクショを閉じる", shot, ZShare - 0.1f, share.OnClose);
			Set(share, "screenshot", Fields("obj", shot, "screenshot", Obj<UI2DSprite>("撮った画像", shot)));
			GameObject sharepanel = Obj("シェア画面", share.gameObject, false);
			// Kept in a field so BuildStageClear can add a second click handler to the same
			// button.
			shareclose = Button("シェアを閉じる", sharepanel, ZShare - 0.1f, share.OnClose);
			Button("クリップボードにコピー", sharepanel, ZShare - 0.1f, share.OnClipBoardCopy);
			Set(share, "shareobj", Fields("shareobj", sharepanel));
		}

		//==============================
		// Items
		//==============================

		void BuildItems()
		{
			ItemManager items = Obj<ItemManager>("Items", UI);
			var boxes = new List<ItemBox>();
			// Eight item slots, each holding a hidden icon and a hidden frame.
			for (int i = 1; i <= 8; i++)
			{
				GameObject go = Obj("アイテム欄" + i, items.gameObject);
				Tappable(go, ZBar);
				ItemBox box = Add<ItemBox>(go);
				OnClick(go, box.OnItemBox);
				Set(box, "icon", Obj<UISprite>("絵", go, false));
				Set(box, "frame", Obj("枠", go, false));
				boxes.Add(box);
			}
			Set(items, "boxes", boxes);
		}

		//==============================
		// Text window
		//==============================

		void BuildTextWindow()
		{
			TextWindow window = Obj<TextWindow>("TextWindow", UI);
			// The text frame is itself a button, with a background blocker placed behind it.
			GameObject frame = Button("テキスト枠", window.gameObject, ZText, window.OnTextWindowFrame);
			Blocker("テキスト背景", frame, ZTextBack);
			Set(window, "textwindow", frame);
			Set(window, "textlabel", Label("テキスト", frame));
			Set(window, "sendbtn", Button("次の行", frame, ZText - 0.1f, window.OnNextText, false));
			GameObject close = Button("テキストを閉じる", frame, ZText - 0.1f, window.OnTextWindowClose, false);
			Label("閉じるラベル", close, "とじる");
			Set(window, "closebtn", close);
			Set(window, "ui_collbg", Obj("UIコリジョン", window.gameObject, false));

			CharacterBase chara = Obj<CharacterBase>("キャラ", window.gameObject);
			Set(chara, "character", Obj<UISprite>("顔", chara.gameObject));
			Set(chara, "option", Obj<UISprite>("オプション", chara.gameObject, false));
			UISprite plate = Obj<UISprite>("名前プレート", window.gameObject);
			Label("名前", plate.gameObject);
			Set(chara, "nameplate", Fields("obj", plate.gameObject));
			Set(window, "textplate", chara);
		}

		//==============================
		// Clear screen
		//==============================

		void BuildStageClear()
		{
			StageClear clear = Obj<StageClear>("StageClear", UI);
			GameObject obj = Obj("クリア", clear.gameObject);
			UI2DSprite bg = Obj<UI2DSprite>("クリア背景", obj);
			UI2DSprite button = Obj<UI2DSprite>("クリアボタン", obj);
			// The clear button sits a step in front of the clear collider at ZClear, so taps reach
			// it.
			Tappable(button.gameObject, ZClear - 0.1f);
			OnClick(button.gameObject, clear.OnClear);
			Set(clear, "clearobj", Fields("obj", obj, "bg", bg.gameObject, "button", button));
			Set(clear, "bgcoll", Blocker("クリアコリジョン", clear.gameObject, ZClear, false));
			Set(clear, "stagenumber", Fields("label", Label("クリアステージ番号", obj)));
			Set(clear, "notice", Obj("クリアNEW", obj, false));

			GameObject joint = Obj("クリア後", clear.gameObject);
			Set(clear, "jointobj", joint);
			Button("次のステージへ", joint, ZClear - 0.1f, clear.OnNext);
			Button("もう一度", joint, ZClear - 0.1f, clear.OnRetry);
			Button("ステージセレクト", joint, ZClear - 0.1f, clear.OnStageSelect);
			Button("レビューする", joint, ZClear - 0.1f, clear.OnReview);
			Button("不具合を報告", joint, ZClear - 0.1f, clear.OnReport);
			Button("LINEスタンプを見る", joint, ZClear - 0.1f, clear.OnLineStamp);
			Button("ほかのアプリ", joint, ZClear - 0.1f, clear.OnMoreApp);
			//シェアはメニューと同じシェア画面を開き、それを閉じるとクリア画面に戻る
			Action onshare = () => { clear.OnShare(); share.OnSNS(); };
			Button("シェアする", joint, ZClear - 0.1f, onshare);
			Button("ホーム", joint, ZClear - 0.1f, clear.OnHome);
			Set(clear, "snspr", new[] { Obj("クリアの自社PR1", joint, false), Obj("クリアの自社PR2", joint, false) });
			Set(clear, "snsicons", new[] { Button("クリアのSNS", joint, ZClear - 0.1f, onshare, false) });
			// Closing the share screen returns to the clear screen only while its after-clear part
			// is active. Closing it from the menu does nothing more here.
			OnClick(shareclose, () => { if (clear.IsJointActive) clear.OnShareClose(); });

			// Four comic pages are built as buttons in front of the comic's blocker. Each tap goes
			// to OnComic.
			GameObject comic = Blocker("漫画", clear.gameObject, ZClear - 0.2f, false);
			Set(clear, "comic", Fields("body", comic, "pages", Enumerable.Range(1, 4).Select(i => Add<Page>(Button("漫画" + i, comic, ZClear - 0.3f, clear.OnComic, false)).gameObject)));
		}

		/// <summary>Fills the room groups' object lists and the group list, as the editor would have saved them.</summary>
		public void Finish()
		{
			// Call this after the stage's room objects are all added, since Group.Init fills the
			// groups' object lists.
			Group.Init();
		}
	}
}
