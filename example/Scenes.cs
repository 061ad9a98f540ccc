// Plays the part of Unity's scene files: builds scene 0 "Boot" and scene 1 "GameMain" in code,
// sets every field the scripts read as the inspector would, and wires every button as a scene
// would. Art is blank: no meshes, materials or sounds, only placeholder clips and colliders.
using System;
using SlideCube;
using SlideWhiteEasy;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds objects in code, sets references by assignment and wires buttons by listener.
    /// Register must run before a scene is loaded, because the builders read the prefab fields it
    /// fills.
    /// </summary>
    public static class Scenes
    {
        public const int TouchPlaneLayer = 10;
        /// <summary>
        /// These are filled by MakePrefabs on each Register and read by BuildMain, so a new
        /// Register replaces the prefabs that later loads of GameMain use.
        /// </summary>
        static GameObject gridUnitPrefab, pointCubePrefab, megaPointCubePrefab;

        /// <summary>Registers both scenes, the prefabs and the Resources paths.</summary>
        public static void Register()
        {
            MakePrefabs();
            Engine.RegisterScene(0, "Boot", BuildBoot);
            Engine.RegisterScene(1, "GameMain", BuildMain);
        }

        static GameObject Obj(string name, Transform parent, params Type[] types)
        {
            var o = new GameObject(name);
            // Passing false keeps the child's local position, rotation and scale as given, instead
            // of preserving its world pose.
            if (parent != null) o.transform.SetParent(parent, false);
            foreach (var type in types) o.AddComponent(type);
            return o;
        }

        static GameObject Ui(string name, Transform parent, params Type[] types)
        {
            // The RectTransform is given in the constructor, so every UI object has one from the
            // start; Render's marks line casts to it.
            var o = new GameObject(name, typeof(RectTransform));
            o.transform.SetParent(parent, false);
            foreach (var type in types) o.AddComponent(type);
            return o;
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            var label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
            label.text = text;
            return label;
        }

        static Button Btn(string name, Transform parent, UnityAction onClick = null)
        {
            // Every button gets an Image beside it, which Render reads for its colour. With a null
            // listener, the button gets no listener here.
            var button = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>
        /// Hidden returns the object it deactivates, so a panel can be built and assigned in one
        /// expression. Its children are still made while it is inactive.
        /// </summary>
        static GameObject Hidden(GameObject o)
        {
            o.SetActive(false);
            return o;
        }

        static void MakePrefabs()
        {
            // Six numbered skins of each box kind are made. For example, i = 3 gives prefab G3 at
            // Resources path Grid/G3 and StaticBox3 at StaticBox/StaticBox3.
            for (int i = 1; i <= 6; i++)
            {
                var box = Engine.Prefab("G" + i, typeof(Box), typeof(BoxCollider), typeof(Animator));
                // Only the moving boxes get the Box tag here.
                box.tag = "Box";
                Engine.RegisterResource("Grid/G" + i, box);
                var staticBox = Engine.Prefab("StaticBox" + i, typeof(StaticBox), typeof(BoxCollider), typeof(Animator));
                Engine.RegisterResource("StaticBox/StaticBox" + i, staticBox);
            }
            gridUnitPrefab = Engine.Prefab("GridUnit", typeof(GridUnit));

            var coinParticle = Engine.Prefab("CoinParticle", typeof(ParticleSystem), typeof(AutoDelete));
            pointCubePrefab = Engine.Prefab("PointCube", typeof(PointCube), typeof(BoxCollider));
            pointCubePrefab.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
            // The rotating Coin child is given the particle prefab to use.
            Obj("Coin", pointCubePrefab.transform, typeof(AutoRotate)).GetComponent<AutoRotate>().coinParticle = coinParticle;

            megaPointCubePrefab = Engine.Prefab("MegaPointCube", typeof(MegaPointCube), typeof(BoxCollider));
            megaPointCubePrefab.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
            var mega = megaPointCubePrefab.GetComponent<MegaPointCube>();
            mega.pointCubePrefab = pointCubePrefab;
            // The mega point cube refers to its own prefab as well as to the plain point cube.
            mega.megaPointCube = megaPointCubePrefab;
        }

        static void BuildBoot()
        {
            Obj("VUHandler", null, typeof(VUHandler));
            Obj("GameGridManager", null, typeof(GameGridManager));
            Obj("RMBManager", null, typeof(RMBManager));
            Obj("CharacterManager", null, typeof(CharacterManager));
            Obj("PremiumFeaturesManager", null, typeof(PremiumFeaturesManager));
        }

        static void BuildMain()
        {
            // GameManager comes first, so on a restart its Start runs (and hides the menu) before
            // the menu's scripts start.
            var game = Obj("GameManager", null, typeof(GameManager)).GetComponent<GameManager>();
            game.gridUnitPrefab = gridUnitPrefab;
            game.pointCubePrefab = pointCubePrefab;
            game.megaPointCube = megaPointCubePrefab;
            game.gridPositionVisualization = Obj("GridPositionVisualization", game.transform);

            var player = Obj("Player", null, typeof(BoxCollider), typeof(PlayerController));
            player.tag = "Player";
            player.transform.position = new Vector3(0, 1, 0);
            var controller = player.GetComponent<PlayerController>();
            // 1 << 10 is 1024, a mask with only layer 10 set, which is the layer TouchPlane is put
            // on below.
            controller.touchPlaneLayerMask = 1 << TouchPlaneLayer;
            controller.HeroArr = new GameObject[6];
            for (int i = 0; i < 6; i++)
                controller.HeroArr[i] = Obj("H" + (i + 1), player.transform, typeof(Animator), typeof(SimpleHeroMoveDir), typeof(MoveAnimation));
            game.playerController = controller;

            var touchPlane = Obj("TouchPlane", null, typeof(BoxCollider));
            touchPlane.layer = TouchPlaneLayer;
            // A flat collider 100 by 100 and 0.1 thick, centred on the origin.
            touchPlane.GetComponent<BoxCollider>().size = new Vector3(100, 0.1f, 100);

            var cameraObject = Obj("Main Camera", null, typeof(Camera), typeof(CameraController));
            cameraObject.tag = "MainCamera";
            // The camera starts 20 units above the origin, and CameraController is handed the
            // player's transform.
            cameraObject.transform.position = new Vector3(0, 20, 0);
            cameraObject.GetComponent<CameraController>().playerTransform = player.transform;

            var sound = Obj("SoundManager", null, typeof(SoundManager), typeof(AudioSource), typeof(AudioSource)).GetComponent<SoundManager>();
            // The two AudioSources on this object are told apart only by their index from
            // GetComponents: the first plays sounds, the second music.
            sound.soundSource = sound.gameObject.GetComponents<AudioSource>()[0];
            sound.musicSource = sound.gameObject.GetComponents<AudioSource>()[1];
            // Clips are made from names alone and carry no audio; Render prints these names in its
            // audio line.
            sound.background = new AudioClip("background");
            sound.getPoint = new AudioClip("getPoint");
            sound.getMegaPoint = new AudioClip("getMegaPoint");
            sound.pushingBoxes = new AudioClip("pushingBoxes");
            sound.destroyBox = new AudioClip("destroyBox");
            sound.gameOver = new AudioClip("gameOver");
            Obj("ScoreManager", null, typeof(ScoreManager));
            var ui = Obj("UIManager", null, typeof(UIManager)).GetComponent<UIManager>();

            // The canvas is made without a parent and carries GameUICanvas, whose tip fields are
            // set below.
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(GameUICanvas)).transform;
            BuildMenu(canvas, game, ui);
            var gold = Label("Gold", canvas);
            gold.gameObject.AddComponent<InitShowGold>();
            ui.scoreText = Label("Score", canvas);
            ui.gameOverPanel = Hidden(Ui("GameOverPanel", canvas));
            Label("GameOverTitle", ui.gameOverPanel.transform, "Game Over");
            Btn("Restart", ui.gameOverPanel.transform, ui.RestartGame);

            var tip = Hidden(Ui("Tip", canvas, typeof(Item_AutoClose)));
            var uiCanvas = canvas.GetComponent<GameUICanvas>();
            uiCanvas.tip = tip;
            uiCanvas.txt = Label("TipText", tip.transform);

            var help = Hidden(Ui("HelpPanel", canvas, typeof(HelpGame))).GetComponent<HelpGame>();
            help.manager = ui;
            Label("HelpText", help.transform, "Swipe to slide the cube; fill a row or column to clear it.");
            Btn("CloseHelp", help.transform, help.CloseHelp);
            // The help panel object goes to GameManager, while the panel itself is given UIManager
            // as its manager.
            game.HelpPanel = help.gameObject;

            Obj("ExampleScript", null, typeof(ExampleScript));
            Obj("DebugKeys", null, typeof(Test)).GetComponent<Test>().uIManager = ui;
            // ReloadMain's listener is a method on a TestDebug component added to the canvas
            // itself.
            Btn("ReloadMain", canvas, canvas.gameObject.AddComponent<TestDebug>().ResLoadMain);
        }

        static void BuildMenu(Transform canvas, GameManager game, UIManager ui)
        {
            var menu = Ui("Menu", canvas);
            // UIManager toggles this one object to show or hide the board chooser and the shop
            // together.
            ui.menu = menu;

            var chooser = Ui("BoardChooser", menu.transform, typeof(CustomScr)).GetComponent<CustomScr>();
            var pageView = Ui("PageView", chooser.transform, typeof(DraImg)).GetComponent<DraImg>();
            // The chooser and its page view point at each other. DraImg calls SetCurrentIndex on
            // custom when it turns a page, and chooser.drag reaches back to it.
            pageView.custom = chooser;
            // DraImg shifts Pages by whole page widths. With the default width of 1080, page 2
            // sets anchored x to -2160.
            pageView.content = (RectTransform)Ui("Pages", pageView.transform).transform;
            chooser.drag = pageView;
            chooser.txtTitle = Label("Title", chooser.transform);
            chooser.left = Btn("Left", chooser.transform, chooser.ToLeft).gameObject;
            chooser.right = Btn("Right", chooser.transform, chooser.ToRight).gameObject;
            chooser.btn_Play = Btn("Play", chooser.transform, game.StartGame);
            chooser.leve2state = Hidden(Ui("Lock7", chooser.transform, typeof(Image)));
            chooser.leve3state = Hidden(Ui("Lock9", chooser.transform, typeof(Image)));
            chooser.cubeStateArr = new RectTransform[3];
            // Three marks, Mark0 to Mark2, are handed to the chooser as RectTransforms; Render
            // lists each with its size and colour.
            for (int i = 0; i < 3; i++)
                chooser.cubeStateArr[i] = (RectTransform)Ui("Mark" + i, chooser.transform, typeof(Image)).transform;

            var shop = Ui("Shop", menu.transform, typeof(ShopManager)).GetComponent<ShopManager>();
            // ShopList returns the list component and hands its six item transforms back through
            // out, straight into the shop's arrays.
            shop.HERO_State = ShopList(shop, "Heroes", "H", out shop.HeroArr);
            shop.Grid_State = ShopList(shop, "Grids", "G", out shop.GridArr);
            shop.btn_Hero = Tab("HeroTab", shop.transform);
            shop.btn_Grid = Tab("GridTab", shop.transform);
            shop.ArrivedSuccessGame = Popup("BuySuccess", shop.transform, "Purchase complete");
            shop.NotarrivedGame = Popup("NotEnoughGold", shop.transform, "Not enough gold");

            var buy = Ui("BuyPopup", shop.transform, typeof(BuyAction)).GetComponent<BuyAction>();
            // The buy and recharge popups each keep their content under a child named Connect.
            // Because both share that name, finding Connect by name reaches whichever is active
            // first.
            var connect = Hidden(Ui("Connect", buy.transform));
            buy.txt = Label("Price", connect.transform);
            buy.btn_Buy = Btn("Buy", connect.transform);
            Btn("CloseBuy", connect.transform, () => connect.SetActive(false));
            Btn("VideoGold", shop.transform, shop.PlayVideoAddGlod);

            var recharge = Ui("RechargePopup", shop.transform, typeof(BuyPlyRechargeAction)).GetComponent<BuyPlyRechargeAction>();
            var rechargeConnect = Hidden(Ui("Connect", recharge.transform));
            Label("RechargeText", rechargeConnect.transform, "Recharge");
            Btn("CloseRecharge", rechargeConnect.transform, () => rechargeConnect.SetActive(false));
            Btn("Recharge", shop.transform, recharge.PopTop);
        }

        static ShopSelectState ShopList(ShopManager shop, string name, string prefix, out Transform[] items)
        {
            var list = Ui(name, shop.transform, typeof(ShopSelectState)).GetComponent<ShopSelectState>();
            list.shop = shop;
            list.BtnArr = new Button[6];
            items = new Transform[6];
            for (int i = 0; i < 6; i++)
            {
                // Item buttons are named from the prefix: H1 to H6 for heroes and G1 to G6 for
                // grids. Each gets an Item_Scale and an empty Text child.
                list.BtnArr[i] = Btn(prefix + (i + 1), list.transform);
                list.BtnArr[i].gameObject.AddComponent<Item_Scale>();
                Label("Text", list.BtnArr[i].transform);
                items[i] = list.BtnArr[i].transform;
            }
            return list;
        }

        static Button Tab(string name, Transform parent)
        {
            var tab = Btn(name, parent);
            // The tab's text sits one level down under a Label child. It reads Hero for HeroTab
            // and Grid for any other name.
            Label("Text", Ui("Label", tab.transform).transform, name == "HeroTab" ? "Hero" : "Grid");
            return tab;
        }

        static GameObject Popup(string name, Transform parent, string text)
        {
            // For a name such as BuySuccess, the popup holds BuySuccessText and a CloseBuySuccess
            // button whose listener only hides the popup again.
            var popup = Hidden(Ui(name, parent));
            Label(name + "Text", popup.transform, text);
            Btn("Close" + name, popup.transform, () => popup.SetActive(false));
            return popup;
        }
    }
}
