// Stage13: three blocks lie about the house; each goes into the box in the living room and is
// dragged onto the point of its colour.
using System;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage13Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager13>();
			GameManager13 m = (GameManager13)scene.Manager;
			scene.Thing("居間", "積み木箱", o => m.OnBlockBox());
			scene.Thing("居間", "緑の積み木", m.OnGreenBlock);
			scene.Thing("台所", "赤の積み木", m.OnRedBlock);
			scene.Thing("ぼくの部屋1", "黄の積み木", m.OnYellowBlock);

			//箱の中：積み木は下の段に入り、上の段の同じ色の所へ動かす（箱の中心からの位置で動ける幅が決まる）
			GameObject box = scene.Up("BlockBox");
			UI2DSprite boxsprite = Add<UI2DSprite>(box);
			boxsprite.width = boxsprite.height = 600;
			scene.UpThing(box, "箱の中", m.OnUpBlockBox);
			string[] colours = { "Green", "Red", "Yellow" };
			Action[] presses = { m.OnUpGreenBlock, m.OnUpRedBlock, m.OnUpYellowBlock };
			for (int i = 0; i < colours.Length; i++)
			{
				float x = 150 * (i - 1);
				Place(Obj(colours[i] + "Point", box), x, 150, 0.002f);
				GameObject block = Obj<UI2DSprite>("In" + colours[i] + "Block", box, false).gameObject;
				Place(block, x, -150, 0.004f);
				StageScene.Drags handler = Add<StageScene.Drags>(block);
				handler.onpress = presses[i];
				handler.ondrag = m.OnBlockDragStart;
				handler.ondragend = m.OnBlockRelease;
			}
			foreach (string colour in colours) scene.Up(colour + "Block");
			scene.Finish();
		}

		/// <summary>In the box, in front of it, with a collider; a UIButton so the player sees it to drag.</summary>
		static void Place(GameObject go, float x, float y, float front)
		{
			go.transform.localPosition = new Vector3(x, y, -front);
			go.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
			Add<UIButton>(go);
		}
	}
}
