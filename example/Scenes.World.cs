// Host part: builds SceneWorld (the world map: stage symbols, stage dialog, rank thresholds, carried items, scroll).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void World()
	{
		// a picture number: one Image per digit, ones digit first, and the ten digit sprites
		var digitArt = Many(10, i => Art("number_" + i));
		T Digits<T>(string name, Transform parent, int places) where T : PictureNumber
		{
			var go = Ui(name, parent, typeof(T));
			var number = go.GetComponent<T>();
			Set(number, "numberSprites", digitArt);
			Set(number, "digits", Many(places, i => Ui("Digit" + i, go.transform, typeof(Image)).GetComponent<Image>()));
			return number;
		}
		var canvas = Ui("Canvas", null, typeof(Canvas)).transform;

		// the map's scroll view and the background view that follows it
		var bg = Ui("BgScrollView", canvas, typeof(ScrollRect)).GetComponent<ScrollRect>();
		var scroll = Ui("ScrollView", canvas, typeof(ScrollRect), typeof(WorldScroll));
		Set(scroll.GetComponent<WorldScroll>(), "bg", bg);

		var world = Obj("SceneWorld", null, typeof(SceneWorld));
		Set(world.GetComponent<SceneWorld>(), "scroll", scroll.GetComponent<ScrollRect>());

		// the stage dialog and its rank-threshold panel
		var dlg = Ui("StageSelectDialog", canvas, typeof(Animator), typeof(AudioSource), typeof(StageSelectDialog));
		var d = dlg.GetComponent<StageSelectDialog>();
		var dt = dlg.transform;
		Set(d, "numberLabel", Digits<PictureNumber>("StageNumber", dt, 2));
		Set(d, "bestScore", Digits<PictureNumber>("BestScore", dt, 6));
		Set(d, "bestTimeMin", Digits<PictureNumber>("BestTimeMin", dt, 2));
		Set(d, "bestTimeSecond", Digits<PictureNumber>("BestTimeSecond", dt, 2));
		Set(d, "bestTimeThird", Digits<PictureNumber>("BestTimeThird", dt, 2));
		Set(d, "itemTDrink", Digits<ItemPictureNumber>("ItemTDrink", dt, 2));
		Set(d, "itemUpTimer", Digits<ItemPictureNumber>("ItemUpTimer", dt, 2));
		Set(d, "itemStand", Digits<ItemPictureNumber>("ItemStand", dt, 2));
		Set(d, "itemCoinWorld", Digits<ItemPictureNumber>("ItemCoinWorld", dt, 2));
		Set(d, "clearRankIcon", Ui("ClearRankIcon", dt, typeof(Image)).GetComponent<Image>());
		Set(d, "rankSprites", Many(5, i => Art("rank_" + "SABCD"[i])));
		Set(d, "voiceEnter", Many(3, i => Clip("voice_enter_" + i)));
		Set(d, "thumbnails", new[] { Ui("Thumbnail", dt, typeof(Image)).GetComponent<Image>() });
		d.window = Ui("Window", dt);
		d.costumeKind = Ui("CostumeKind", dt, typeof(Image));
		d.costumeName = Ui("CostumeName", dt, typeof(Image));
		d.alreadyGetCostume = Ui("AlreadyGetCostume", dt);
		d.worldName = Ui("WorldName", dt, typeof(Image));
		d.worldNameSprite = Many(3, i => Art("world_name_" + i));
		d.stage30Thumnail = Ui("Stage30Thumbnail", dt);
		d.sceneWorldObject = world;
		d.loading = Ui("Loading", canvas);
		d.grass = Obj("BgmGrass", null, typeof(AudioSource));
		d.desert = Obj("BgmDesert", null, typeof(AudioSource));
		d.volcano = Obj("BgmVolcano", null, typeof(AudioSource));
		var close = Ui("CloseButton", dt, typeof(Button));

		var rp = Ui("RankProvision", dt, typeof(Animator), typeof(StageSelectDialogRankProvision));
		var r = rp.GetComponent<StageSelectDialogRankProvision>();
		foreach (var k in "SABCD") Set(r, "score" + k, Digits<PictureNumber>("Score" + k, rp.transform, 6));
		Set(r, "baseDialogCloseButton", close);
		Set(d, "rankProvision", r);

		// carried-item choice
		var items = Ui("WorldItemSelect", dt, typeof(WorldItemSelect));
		var w = items.GetComponent<WorldItemSelect>();
		w.checkObj = Many(4, i => { var c = Ui("Check" + i, items.transform); c.SetActive(false); return c; });
		w.worldItemBlackBeltObj = Many(4, i => Ui("BlackBelt" + i, items.transform));
		w.itemInfoObj = Ui("ItemInfo", items.transform, typeof(Image));
		w.itemInfoSprite = Many(5, i => Art("item_info_" + i));

		// the 30 stage symbols on the map, locked as the scene sets them
		var icons = Many(5, i => Art("clear_rank_" + "SABCD"[i]));
		for (int n = 1; n <= 30; n++)
		{
			var s = Ui("Stage" + n, scroll.transform, typeof(StageSymbol));
			Ui("Button", s.transform, typeof(Button)).GetComponent<Button>().interactable = false;
			Ui("Locker", s.transform);
			Ui("ClearRank", s.transform, typeof(Image));
			var sym = s.GetComponent<StageSymbol>();
			sym.number = n;
			sym.rankIconS = icons[0]; sym.rankIconA = icons[1]; sym.rankIconB = icons[2]; sym.rankIconC = icons[3]; sym.rankIconD = icons[4];
			Set(sym, "stageSelectDialog", d);
		}
	}
}
