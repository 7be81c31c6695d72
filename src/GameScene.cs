/*
 * Builds the whole scene in code before the first frame: a camera, a managers object carrying
 * GameManager, InputManager, ManagerGoogle and RateMeDialog, one layout root per screen with its
 * controller, and the prefabs the games copy. Load is the only public entry, and it must create
 * the static prefabs root before any screen builder runs, because the builders put their prefabs
 * under it. Each builder fills its controller's public fields through the shared helpers Obj, Art,
 * Picture, Audio and Button and returns the controller. Load then hands the six controllers to
 * GameManager and switches the managers on, which starts the game.
 */
using com.adlibr.admobadlib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene in its plainest working form: what the scene file and its prefabs would hold, built
/// in code. A camera, the managers, one root per layout (inactive until GameManager shows it) and
/// the prefabs under an inactive root. Art is blank placeholders named after their role; buttons
/// sit in front (z -5), the dots game's touch area behind the dots.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Inactive root for every prefab, so the originals never run, draw or take touches; a copy
	/// made from one gets no parent and keeps its own active flag, so the copy does run.
	/// </summary>
	static GameObject prefabs;

	public static void Load()
	{
		new GameObject("camera").AddComponent<Camera>();
		prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		var managers = new GameObject("managers");
		// Kept inactive while its components are added and filled in, so no manager's Awake runs
		// before its fields and GameManager.controllers are set; the SetActive(true) at the end
		// wakes them all.
		managers.SetActive(false);
		var game = managers.AddComponent<GameManager>();
		// ~0 sets all 32 bits, so no layer is masked out; every object built here stays on layer
		// 0.
		managers.AddComponent<InputManager>().touchInputMask = ~0;
		var ads = managers.AddComponent<ManagerGoogle>();
		ads.BannerAdPosition = AdmobAd.AdLayout.Bottom_Centered;
		var rate = managers.AddComponent<RateMeDialog>();
		// At z -8 the dialog lies nearer the camera than every button (-5), so it covers them when
		// switched on.
		rate.dialog = Picture("rate dialog", null, 0, 0, -8, 6, 4);
		rate.dialog.SetActive(false);
		rate.package_name = "com.examplestudio.coloring4in1";
		// The order must match GameManager.Scenes (Splash, Menu, Contours, Carte, Coloring,
		// ColorMixing), because LayoutTransition indexes this array with (int)scene.
		game.controllers = new BaseController[] { Splash(), Menu(ads), Dots(), Cards(), Colouring(), Mixing() };
		managers.SetActive(true);
	}

	/// <summary>
	/// The parent is set first and the position after, so x, y and z are local to the parent;
	/// setting parent keeps the world position, which the next assignment then overrides.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A blank texture of width*100 by height*100 pixels at 100 pixels per unit, so the sprite
	/// spans width by height world units, pivot in the middle; 12.8 by 7.2 gives 1280 by 720
	/// pixels.
	/// </summary>
	static Sprite Art(string name, float width = 1, float height = 1)
	{
		var art = Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)),
			new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f), 100);
		art.name = name;
		return art;
	}

	static GameObject Picture(string name, GameObject parent, float x, float y, float z, float width, float height)
	{
		var g = Obj(name, parent, x, y, z);
		g.AddComponent<SpriteRenderer>().sprite = Art(name, width, height);
		return g;
	}

	/// <summary>
	/// Each source is a child of the screen's root, so it is switched on and off with the screen;
	/// the clip is 44100 mono samples at 44100 Hz, one second long.
	/// </summary>
	static AudioSource Audio(BaseController screen, string clip)
	{
		var source = Obj("audio " + clip, screen.self, 0, 0).AddComponent<AudioSource>();
		source.clip = AudioClip.Create(clip, 44100, 1, 44100, false);
		return source;
	}

	static ButtonController Button(string name, GameObject parent, ButtonController.Button type, float x, float y, float size = 0.9f)
	{
		var g = Picture(name, parent, x, y, -5, size, size);
		// The square collider matches the square picture, so the whole drawn button is its touch
		// area.
		g.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		var button = g.AddComponent<ButtonController>();
		button.type = type;
		// Only the Sounds and Music types get radio set, the two buttons that switch a setting on
		// and off.
		button.radio = type == ButtonController.Button.Sounds || type == ButtonController.Button.Music;
		// Four sprites in the order normal, down, off, off down.
		button.sprites = new[] { Art(name), Art(name + " down"), Art(name + " off"), Art(name + " off down") };
		button.click_sound = AudioClip.Create("click", 4410, 1, 44100, false);
		return button;
	}

	static T Layout<T>(string name, string background) where T : BaseController
	{
		var root = new GameObject(name);
		// The root is made inactive before the controller is added, so the controller's Awake
		// waits until GameManager first shows the screen.
		root.SetActive(false);
		var screen = root.AddComponent<T>();
		screen.self = root;
		if (background != null)
			Picture(background, root, 0, 0, 1, 12.8f, 7.2f);
		return screen;
	}

	/// <summary>Each game's Sounds, Music and Menu buttons.</summary>
	static void GameButtons(BaseController screen, out ButtonController sounds, out ButtonController music)
	{
		// Sounds and Music take the same top-right places as on the menu; Menu takes the top-left
		// corner.
		sounds = Button("sounds", screen.self, ButtonController.Button.Sounds, 4.8f, 3.1f);
		music = Button("music", screen.self, ButtonController.Button.Music, 5.8f, 3.1f);
		Button("menu", screen.self, ButtonController.Button.Menu, -5.8f, 3.1f);
	}

	static BaseController Splash()
	{
		var splash = Layout<SplashController>("Splash", null);
		Picture("splash logo", splash.self, 0, 0, 0, 6, 3);
		return splash;
	}

	static BaseController Menu(ManagerGoogle ads)
	{
		var menu = Layout<MenuController>("Menu", "menu background");
		var root = menu.self;
		menu.sounds_btn = Button("sounds", root, ButtonController.Button.Sounds, 4.8f, 3.1f);
		menu.music_btn = Button("music", root, ButtonController.Button.Music, 5.8f, 3.1f);
		menu.music = Audio(menu, "menu music");
		menu.bull = Audio(menu, "bull");
		// Four play buttons 2.5 wide with centres 3 apart, at x -4.5, -1.5, 1.5 and 4.5, leaving
		// gaps of 0.5.
		Button("play dots", root, ButtonController.Button.PlayContours, -4.5f, 0, 2.5f);
		Button("play cards", root, ButtonController.Button.PlayCarte, -1.5f, 0, 2.5f);
		Button("play colouring", root, ButtonController.Button.PlayColoring, 1.5f, 0, 2.5f);
		Button("play mixing", root, ButtonController.Button.PlayColorMixing, 4.5f, 0, 2.5f);
		ads.purchase_btn = Button("remove ads", root, ButtonController.Button.Purchase, -5.6f, -3).gameObject;
		Button("rate", root, ButtonController.Button.ButtonRate, 4.8f, -3);
		Button("more games", root, ButtonController.Button.ButtonMoreGames, 5.8f, -3);
		return menu;
	}

	static BaseController Dots()
	{
		// No Layout background: the dots background is built below with a collider and FonActive,
		// and the controller keeps it in its own field.
		var dots = Layout<Contours>("Dots", null);
		var root = dots.self;
		GameButtons(dots, out dots.sounds_btn, out dots.music_btn);
		dots.background = Picture("dots background", root, 0, 0, 0, 12.8f, 7.2f);
		// Covers the whole layout; a raycast takes the collider with the smallest z, so this area
		// at z 0 answers only where no dot or button lies nearer. The picture at z -3 has no
		// collider and blocks nothing.
		dots.background.AddComponent<BoxCollider2D>().size = new Vector2(12.8f, 7.2f);
		dots.background.AddComponent<FonActive>();
		dots.objectMal = Picture("dots picture", root, 0, 0, -3, 6, 6);
		dots.listPoint = Obj("dots", root, 0, 0);
		dots.process = Obj("dots timer", root, 0, 0);
		dots.jsn = Resources.Load<TextAsset>("contours");
		dots.arraySpriteObj = new Sprite[10];
		dots.arraySpriteFon = new Sprite[10];
		for (int i = 0; i < 10; i++)
		{
			dots.arraySpriteObj[i] = Art("dots picture " + i, 6, 6);
			dots.arraySpriteFon[i] = Art("dots background " + i, 12.8f, 7.2f);
		}
		dots.pointPrefab = Picture("dot", prefabs, 0, 0, 0, 0.5f, 0.5f);
		dots.pointPrefab.AddComponent<LineRenderer>();
		// Radius 0.4 against a dot drawn 0.5 wide (half-width 0.25), so a touch counts a little
		// outside the drawn dot.
		dots.pointPrefab.AddComponent<CircleCollider2D>().radius = 0.4f;
		dots.pointPrefab.AddComponent<Point>();
		dots.text = Obj("dot number", prefabs, 0, 0);
		dots.text.AddComponent<TextMesh>();
		dots.efectsFinish = Picture("dots effect", prefabs, 0, 0, 0, 1, 1);
		dots.bull = Audio(dots, "pop");
		dots.finishSound = Audio(dots, "finish");
		dots.finishSound2 = Audio(dots, "applause");
		dots.music = Audio(dots, "dots music");
		return dots;
	}

	static BaseController Cards()
	{
		var cards = Layout<Carte>("Cards", "cards background");
		var root = cards.self;
		GameButtons(cards, out cards.sounds_btn, out cards.music_btn);
		cards.objectsPoints = Obj("cards", root, 0, 0);
		cards.process = Obj("cards timer", root, 0, 0);
		// A layout child, not a prefab: the finish picture lives at z -4, in front of the cards.
		cards.efectsFinish = Picture("cards finish", root, 0, 0, -4, 6, 4);
		cards.efect1 = Picture("pair effect", prefabs, 0, 0, 0, 1.5f, 1.5f);
		// The card prefab draws nothing itself; its two children do, and its 1.5 by 1.5 collider
		// matches them.
		cards.prefabCarte = Obj("card", prefabs, 0, 0);
		cards.prefabCarte.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
		var card = cards.prefabCarte.AddComponent<CarteElement>();
		// The back at z -0.01 lies nearer the camera than the face at 0.01, so the back is what
		// shows while both are drawn.
		card.rubashka = Picture("card back", cards.prefabCarte, 0, 0, -0.01f, 1.5f, 1.5f);
		card.image = Picture("card face", cards.prefabCarte, 0, 0, 0.01f, 1.5f, 1.5f).GetComponent<SpriteRenderer>();
		// Face 0 is never dealt; 11 faces for at most 9 pairs.
		cards.arraySpriteCarte = new Sprite[12];
		for (int i = 0; i < 12; i++)
			cards.arraySpriteCarte[i] = Art("card face " + i, 1.5f, 1.5f);
		// Columns and rows of the 7 levels, centred, 1.75 apart.
		int[] grid = { 2, 2, 3, 2, 4, 2, 4, 3, 6, 2, 4, 4, 6, 3 };
		cards.arrayPepaElementsLevel = new Carte.PepaElements[7];
		for (int i = 0; i < 7; i++)
		{
			// Level 6: h 6, v 3 gives 18 cards (9 pairs) and Pos (-4.375, -0.875); six columns
			// 1.75 apart then run from -4.375 to 4.375.
			int h = grid[2 * i], v = grid[2 * i + 1];
			cards.arrayPepaElementsLevel[i] = new Carte.PepaElements
			{
				countCarteH = h, countCarteV = v, Pos = new Vector2(-(h - 1) * 0.875f, -(v - 1) * 0.875f)
			};
		}
		cards.finishSound = Audio(cards, "finish");
		cards.finishSound2 = Audio(cards, "applause");
		cards.music = Audio(cards, "cards music");
		cards.thrw = Audio(cards, "card flip");
		cards.bull = Audio(cards, "pair");
		return cards;
	}

	static BaseController Colouring()
	{
		var colouring = Layout<Coloring>("Colouring", "colouring background");
		var root = colouring.self;
		GameButtons(colouring, out colouring.sounds_btn, out colouring.music_btn);
		colouring.personage = Obj("picture", root, 1.5f, 0.02f);
		colouring.pen = Picture("pen", root, -4.2f, 2, -1, 0.6f, 0.6f);
		colouring.process = Obj("colouring timer", root, 0, 0);
		colouring.efectsFinish = Picture("colouring effect", prefabs, 0, 0, 0, 1, 1);
		colouring.prefabElement = Obj("part", prefabs, 0, 0);
		colouring.prefabElement.AddComponent<SpriteRenderer>();
		colouring.prefabElement.AddComponent<Element>();
		// The Help button rests at scale 0.3, so its collider is sized for that.
		var help = Button("help", root, ButtonController.Button.ButtonHelp, -4.2f, -2.9f, 4);
		help.transform.localScale = new Vector3(0.3f, 0.3f, 1);
		colouring.buttonHelp = help.gameObject;
		// Six colours and the eraser last.
		colouring.arrayObjectColor = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			// Swatches go down 0.75 apart from y 2; the eraser (i 6) ends at y -2.5.
			var swatch = Picture(i < 6 ? "swatch " + i : "eraser", root, -5.6f, 2 - 0.75f * i, -1, 0.6f, 0.6f);
			swatch.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
			swatch.AddComponent<ElementColorTable>();
			colouring.arrayObjectColor[i] = swatch;
		}
		Color32[] colours =
		{
			new Color32(230, 60, 60, 255), new Color32(245, 150, 40, 255), new Color32(250, 220, 60, 255),
			new Color32(80, 190, 90, 255), new Color32(70, 130, 230, 255), new Color32(150, 90, 200, 255)
		};
		colouring.arrayColorPanel = new Coloring.ColorPanel[10];
		colouring.arrayPepaElements = new Coloring.PepaElements[10];
		for (int p = 0; p < 10; p++)
		{
			var panel = new Color32[7];
			for (int i = 0; i < 6; i++)
				panel[i] = colours[(i + p) % 6];
			// Slot 6 is white in every panel, the same index as the eraser swatch.
			panel[6] = new Color32(255, 255, 255, 255);
			colouring.arrayColorPanel[p] = new Coloring.ColorPanel { countColor = 7, arrayColorPanel = panel };
			// 3 to 5 parts in two rows; the last part on layer 2.
			int n = 3 + p % 3;
			var picture = new Coloring.PepaElements
			{
				arraySpriteElements = new Sprite[n], arrayColorNum = new int[n], arrayPositionElements = new Vector2[n], numLayer = new int[n]
			};
			for (int i = 0; i < n; i++)
			{
				picture.arraySpriteElements[i] = Art("picture " + p + " part " + i);
				// Always 0..5, never the eraser's 6; p 1, i 3 gives 7 % 6 = 1.
				picture.arrayColorNum[i] = (p + 2 * i) % 6;
				// Three columns at x -1.2, 0, 1.2 and two rows at y 0.8 and -0.8 by integer
				// division i / 3; five parts leave two in the second row.
				picture.arrayPositionElements[i] = new Vector2(-1.2f + 1.2f * (i % 3), 0.8f - 1.6f * (i / 3));
				picture.numLayer[i] = i == n - 1 ? 2 : 1;
			}
			colouring.arrayPepaElements[p] = picture;
		}
		colouring.click1 = Audio(colouring, "swatch");
		colouring.click2 = Audio(colouring, "paint");
		colouring.finishSound = Audio(colouring, "finish");
		colouring.finishSound2 = Audio(colouring, "applause");
		colouring.music = Audio(colouring, "colouring music");
		return colouring;
	}

	static BaseController Mixing()
	{
		// No Layout background: it is made below at the same size and z so the controller can keep
		// it.
		var mixing = Layout<ColorMixing>("Mixing", null);
		var root = mixing.self;
		GameButtons(mixing, out mixing.sounds_btn, out mixing.music_btn);
		mixing.background = Picture("mixing background", root, 0, 0, 1, 12.8f, 7.2f);
		mixing.arrayBucketsColor = new GameObject[4];
		mixing.arrayBucketsObject = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Bucket centres at x -4.5, -2.5, -0.5 and 1.5; the mixing bucket stands apart at 4.3.
			var bucket = Picture("bucket " + i, root, -4.5f + 2 * i, -2.2f, -1, 1.4f, 1.4f);
			bucket.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 1.4f);
			bucket.AddComponent<Bucket>();
			mixing.arrayBucketsObject[i] = bucket;
			// The paint is a child 0.3 above the bucket's centre and 0.1 nearer, with no collider,
			// so touches on it still reach the bucket.
			mixing.arrayBucketsColor[i] = Picture("bucket " + i + " paint", bucket, 0, 0.3f, -0.1f, 1.2f, 0.6f);
		}
		Picture("mixing bucket", root, 4.3f, -2.2f, -1, 1.6f, 1.6f);
		// The two paint layers at z -1.1 and -1.2 draw over the mixing bucket at -1.
		mixing.colorGeneralBucket1 = Picture("mixing paint 1", root, 4.3f, -2.4f, -1.1f, 1.4f, 0.6f);
		mixing.colorGeneralBucket2 = Picture("mixing paint 2", root, 4.3f, -1.8f, -1.2f, 1.4f, 0.6f);
		mixing.colorPepaBucket = Picture("target paint", root, 4.3f, 1.6f, -1, 1.4f, 1);
		mixing.pipetka = Picture("dropper", root, 0, 2.7f, -3, 0.4f, 1.2f);
		mixing.colorPipetka = Obj("dropper paint", mixing.pipetka, 0, -0.2f, -0.1f);
		// An Image rather than a sprite: it carries a fill amount and a colour, which Show prints.
		mixing.colorPipetka.AddComponent<Image>();
		mixing.process1 = Obj("mixing timer", root, 0, 0);
		mixing.finishEfects = Picture("mixing effect", prefabs, 0, 0, 0, 1, 1);
		mixing.peppaAnimationsObject = Picture("character", root, 1.5f, 0.3f, 0, 2.5f, 3.5f);
		// Animations records the position it has when first woken, here (1.5, 0.3), as where the
		// walk ends; the walk starts at x -9.
		mixing.peppaAnimationsObject.AddComponent<Animations>().startPoint = new Vector3(-9, 0.3f, 0);
		Color32[] paints =
		{
			new Color32(230, 40, 40, 255), new Color32(250, 220, 40, 255), new Color32(40, 90, 230, 255), new Color32(255, 255, 255, 255),
			new Color32(60, 180, 70, 255), new Color32(245, 140, 30, 255), new Color32(140, 60, 190, 255), new Color32(30, 30, 30, 255)
		};
		// Four distinct bucket colours a level and the pair that makes the target.
		mixing.arrayLevelStrct = new ColorMixing.ColorMix[10];
		for (int l = 0; l < 10; l++)
		{
			var buckets = new Color32[4];
			for (int i = 0; i < 4; i++)
				buckets[i] = paints[(l + 2 * i) % 8];
			// color1 and color2 run 0..3; level 3 gives 3 and 0, whose buckets hold paints 1 and
			// 3.
			mixing.arrayLevelStrct[l] = new ColorMixing.ColorMix { colorBuckets = buckets, color1 = l % 4, color2 = (l + 1) % 4 };
		}
		mixing.pipetkaUP = Audio(mixing, "dropper fill");
		mixing.pipetkaDown = Audio(mixing, "dropper pour");
		mixing.finishSound = Audio(mixing, "finish");
		mixing.finishSound2 = Audio(mixing, "applause");
		mixing.music = Audio(mixing, "mixing music");
		mixing.walking = Audio(mixing, "walking");
		mixing.no = Audio(mixing, "no");
		return mixing;
	}
}
