// The scenes of the game, built in code as Unity's inspector would have them wired.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds every level in code. Build picks a builder by level name, and the helpers at the bottom
/// make objects, components, labels, buttons, dialogs, meshes and mission items. Where components
/// look each other up, the build order matters.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Program.Start hands this list to Engine.levels; city and city2 both end up in City below.
	/// </summary>
	public static readonly string[] levels = { "logo", "intro", "loading", "menu", "levels", "garage", "city", "city2" };
	/// <summary>
	/// Being static, one instance of each is shared by every model built from it, in every scene
	/// load.
	/// </summary>
	static readonly Material paint = new Material("CarPaint"), marker = new Material("Marker"), lightOn = new Material("LightOn"), turnOn = new Material("TurnSignal"), lightOff = new Material("LightOff");
	// Rims, suspension and vinyl have four parts each, as the saves that Patches writes expect.
	static readonly Material[] rims = { new Material("StockRims"), new Material("ChromeRims"), new Material("BlackRims"), new Material("GoldRims") };
	/// <summary>
	/// Index 0 gets no texture, and each of the others gets a texture named after it.
	/// </summary>
	static readonly string[] vinyls = { "NoVinyl", "Flames", "Stripes", "Stars" };
	/// <summary>
	/// Each car starts on index 0.
	/// </summary>
	static readonly Color[] carColors = { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.8f), new Color(0.9f, 0.8f, 0.1f) };

	/// <summary>
	/// logo, intro and loading are built inline, while menu, levels and garage have their own
	/// builders. Any other name, city and city2 among them, gets City.
	/// </summary>
	public static void Build (string level) {
		switch (level) {
			case "logo":
				// Program.Start loads this scene first on each run, so these two objects are built
				// before any other scene.
				Add<AdsManager>(Go("AdsManager"));
				Add<Patches>(Go("Patches")).newVersionCode = 4;
				GameObject logo = Go("Logo");
				Add<Image>(logo);
				// The logo fades on to intro, and intro on to loading, through nextLevelName.
				Add<ScreenFader>(logo).nextLevelName = "intro";
				break;
			case "intro":
				GameObject intro = Go("Intro");
				Add<Image>(intro);
				Add<ScreenFader1>(intro).nextLevelName = "loading";
				break;
			case "loading":
				Label("LoadingText", null, "Loading...");
				LevelLoader loader = Add<LevelLoader>(Go("LevelLoader"));
				// No level name is set here; the loader is told to read it from prefs instead.
				loader.readLevelFromPrefs = true;
				break;
			case "menu": Menu(); break;
			case "levels": Levels(); break;
			case "garage": Garage(); break;
			default: City(); break;
		}
	}

	/// <summary>
	/// The menu canvas starts shown and the loading canvas hidden; the controller gets both, along
	/// with the scene names its buttons lead to.
	/// </summary>
	static void Menu () {
		Transform canvas = Go("MenuCanvas").transform;
		GameObject loading = Go("LoadingCanvas", null, false);
		Label("LoadingText", loading.transform, "Loading...");
		MainMenuController menu = Add<MainMenuController>(Go("Menu"));
		menu.playLevel = "levels";
		menu.freeRideLevel = "city";
		menu.garageLevel = "garage";
		menu.bundleIdentifier = "com.example.citycars";
		menu.vkLink = "https://example.com/group";
		menu.fbLink = string.Empty;
		menu.menuCanvas = canvas.gameObject;
		menu.loadingCanvas = loading;
		Button("Play", canvas, menu.OnBtnPlay);
		Button("Garage", canvas, menu.OnBtnGarage);
		Button("FreeRide", canvas, menu.OnBtnFreeRide);
		Button("Exit", canvas, menu.OnBtnExit);
		Button("Rate", canvas, menu.OnBtnRate);
		Button("VK", canvas, menu.OnBtnVk);
		Button("FB", canvas, menu.OnBtnFb);
		Button("MoreGames", canvas, menu.OnBtnMore);
	}

	static void Levels () {
		Transform canvas = Go("LevelsCanvas").transform;
		SelectLevelController select = Add<SelectLevelController>(Go("LevelSelect", null, true, "MAIN"));
		// The loading label starts hidden and the select label shown.
		select.loadingLbl = Label("Loading", canvas, "Loading...", false).gameObject;
		select.selectLevelLbl = Label("SelectLevel", canvas, "Select level").gameObject;
		// City has no opening level and is open. City2 names "city" and starts locked. The two sit
		// at x -100 and 100.
		LevelButton("City", canvas, "city", null, -100);
		LevelButton("City2", canvas, "city2", "city", 100);
	}

	static void LevelButton (string name, Transform canvas, string levelName, string openingLevelName, float x) {
		GameObject button = Go(name, canvas, true, "LevelButton", x);
		Level level = Add<Level>(button);
		level.levelName = levelName;
		// A null openingLevelName gives false; any other value gives true.
		level.isLocked = openingLevelName != null;
		level.openingLevelName = openingLevelName;
		Add<Button>(button).onClick.AddListener(level.OnBtnLevel);
		// A plain Lock child with no components of its own.
		Go("Lock", button.transform);
	}

	static void Garage () {
		Transform canvas = Go("GarageCanvas").transform;
		GameObject loading = Go("LoadingCanvas", null, false);
		Label("LoadingText", loading.transform, "Loading...");
		// The cars come before the controllers, so that each ColorSetting paints its car before the
		// saved tuning goes on it.
		TuningController tuning = null;
		var colorBtns = new Transform[4];
		for (int i = 0; i < colorBtns.Length; i++) {
			// The copy gives each lambda its own index; capturing i itself would hand every button
			// 4, its value after the loop.
			int color = i;
			// The lambda reads tuning only when clicked, so it reaches the controller assigned
			// further down, even though tuning is still null here.
			colorBtns[i] = Button("Color" + i, canvas, () => tuning.OnBtnColor(color)).transform;
			Add<Image>(colorBtns[i].gameObject);
		}
		GameObject turntable = Go("Turntable");
		Add<Rotate>(turntable).rotateSpeed = 10;
		// Both garage cars sit on the turntable and share the same four colour buttons.
		GameObject[] cars = { Car(0, turntable.transform, true, colorBtns), Car(1, turntable.transform, true, colorBtns) };
		// One object tagged MAIN carries the garage, its GUI, the money display and tuning.
		GameObject main = Go("Garage", null, true, "MAIN");
		GarageController garage = Add<GarageController>(main);
		GarageGUIController gui = Add<GarageGUIController>(main);
		Add<PlayerMoney>(main).preface = "Money: ";
		tuning = Add<TuningController>(main);
		garage.cars = cars;
		garage.menuSceneName = "menu";
		gui.garageCanvas = canvas.gameObject;
		gui.loadingCanvas = loading;
		gui.moneyTxt = Label("Money", canvas);
		gui.selectBtn = Button("Select", canvas, garage.OnBtnSelect);
		gui.selectLbl = Label("Selected", canvas, "Selected").gameObject;
		gui.priceLbl = Label("Price", canvas).gameObject;
		gui.buyBtn = Button("Buy", canvas, garage.OnBtnBuy);
		gui.lockIcon = Go("LockIcon", canvas);
		Button("Next", canvas, garage.OnBtnNext);
		Button("Prev", canvas, garage.OnBtnPrev);
		Button("Exit", canvas, garage.OnBtnExit);
		Button("FreeCoins", canvas, garage.OnBtnFreeCoins);
		// The part price, buy button and installed label start hidden.
		gui.partPriceLbl = Label("PartPrice", canvas, "", false).gameObject;
		gui.partBuyBtn = Button("BuyPart", canvas, garage.OnBtnBuyPart, null, false);
		gui.partInstalledLbl = Label("PartInstalled", canvas, "Installed", false).gameObject;
		// Each dialog starts hidden; its yes button runs the handler and then closes the dialog,
		// and the no button only closes it.
		gui.dialogBuying = Dialog("BuyDialog", canvas, "Buy this car?", "BuyYes", garage.PlayerBuyCar, "BuyNo");
		gui.dialogBuyingPart = Dialog("BuyPartDialog", canvas, "Buy this part?", "PartYes", garage.PlayerBuyPart, "PartNo");
		// These two have a single button with no handler, which only closes them.
		gui.dialogNoMoney = Dialog("NoMoneyDialog", canvas, "Not enough money", "NoMoneyOk", null, null);
		gui.dialogNoVideo = Dialog("NoVideoDialog", canvas, "No video available", "NoVideoOk", null, null);
		gui.dialogFreeCoins = Dialog("FreeCoinsDialog", canvas, "Watch a video for free coins?", "Watch", garage.OnBtnShowRewardedVideo, "NoThanks");
		// The buttons are named after the enum values and pass their ints: FrontBumper 0, Rims 6,
		// Suspension 7, Vinyl 8. A foreach variable is fresh on each pass, so no copy is needed
		// here.
		foreach (CarPartCategories category in new[] { CarPartCategories.FrontBumper, CarPartCategories.Rims, CarPartCategories.Suspension, CarPartCategories.Vinyl })
			Button(category.ToString(), canvas, () => tuning.OnBtnCategory((int)category));
		for (int i = 0; i < 4; i++) {
			int part = i;
			// Part0 to Part3 pass 0 to 3.
			Button("Part" + i, canvas, () => tuning.OnBtnPart(part));
		}
		GameObject camera = Go("Camera", null, true, "MainCamera");
		Add<Camera>(camera);
		MouseOrbitImproved orbit = Add<MouseOrbitImproved>(camera);
		orbit.target = turntable.transform;
		orbit.useTouch = true;
		orbit.pinchSpeed = 1;
		// The camera orbits the turntable, takes touch input and starts pitched 20 degrees about
		// x.
		camera.transform.eulerAngles = new Vector3(20, 0, 0);
	}

	/// <summary>
	/// Garage cars are Untagged and city cars are tagged Player, the tag CheckCube checks. Price
	/// follows the index: Car0 costs 0 and is open, while Car1 costs 5000 and starts locked.
	/// </summary>
	static GameObject Car (int index, Transform parent, bool garage, Transform[] colorBtns) {
		GameObject car = Go("Car" + index, parent, true, garage ? "Untagged" : "Player");
		CarLocked locked = Add<CarLocked>(car);
		locked.carIndex = index;
		locked.carPrice = 5000 * index;
		locked.carLocked = index > 0;
		Transform chassis = Go("Chassis", car.transform).transform;
		// Body and bumper share the paint; ColorSetting colours both and DamageParts dents both.
		MeshFilter body = Model(Go("Body", chassis), paint);
		MeshFilter bumper = Model(Go("Bumper", chassis), paint);
		// The sport bumper's mount point, at (0, 0.3, 2) on the chassis.
		Transform mount = Go("BumperMount", chassis, true, "Untagged", 0, 0.3f, 2).transform;
		// Both wheel sets start with rims[0], the stock rims material.
		Transform[] wheels = { Model(Go("FrontWheels", chassis), rims[0]).transform, Model(Go("RearWheels", chassis), rims[0]).transform };
		ColorSetting colors = Add<ColorSetting>(car);
		colors.carMaterial = paint;
		colors.carColors = carColors;
		colors.carColor = carColors[0];
		colors.cubemap = new Cubemap { name = "Sky" };
		colors.colorableParts = new[] { body.transform, bumper.transform };
		colors.colorBtns = colorBtns;
		colors.btnOpacity = 1;
		Add<DamageParts>(car).damageParts = new[] { body, bumper };

		// Parts sit under Tuning, one object per category, and each part carries a CommonPart with
		// its category, index and price.
		Transform tuning = Go("Tuning", car.transform).transform;
		Transform category = Category(tuning, CarPartCategories.FrontBumper);
		// The stock bumper is free at index 0 and points at the bumper built above; the sport
		// bumper is index 1 at 1500.
		Add<OriginalPart>(Part(category, "StockBumper", 0, 0)).originalPart = new[] { bumper.transform };
		ReplaceablePart sport = Add<ReplaceablePart>(Part(category, "SportBumper", 1, 1500));
		// The sport bumper model is built under this inactive holder, so it is not active in the
		// scene while the holder is off.
		GameObject prefabs = Go("Prefabs", car.transform, false);
		sport.tuningPart = Model(Go("SportBumperModel", prefabs.transform), paint).transform;
		sport.mountPoint = mount;
		sport.chassis = chassis;
		sport.colorSetting = colors;
		sport.useCarMaterial = true;
		category = Category(tuning, CarPartCategories.Rims);
		for (int i = 0; i < 4; i++) {
			// Indexes 0 to 3 cost 800 each and are named after their material, so index 1 is
			// ChromeRims; materialModel is the FrontWheels transform.
			MaterialPart part = Add<MaterialPart>(Part(category, rims[i].name, i, 800));
			part.material = rims[i];
			part.materialModel = wheels[0];
			part.colorSetting = colors;
		}
		category = Category(tuning, CarPartCategories.Suspension);
		for (int i = 0; i < 4; i++) {
			LengthSetting length = Add<LengthSetting>(Part(category, "Suspension" + i, i, 1000));
			// Suspension0 to Suspension3 get 0, 0.1, 0.2 and 0.3.
			length.wheelDeltaPosY = 0.1f * i;
			length.wheels = wheels;
			length.isGarage = garage;
			length.carParts = new[] { body.transform, bumper.transform };
		}
		category = Category(tuning, CarPartCategories.Vinyl);
		for (int i = 0; i < 4; i++) {
			TexturedPart vinyl = Add<TexturedPart>(Part(category, vinyls[i], i, 700));
			vinyl.texturingModel = body.transform;
			// NoVinyl gets no texture, and the others get one such as FlamesTexture.
			vinyl.tuningTexture = i == 0 ? null : new Texture { name = vinyls[i] + "Texture" };
		}
		// Garage cars stop here with no physics, driving or lights; city cars go on to get them.
		if (garage) return car;

		Add<Rigidbody>(car);
		Add<Collider>(car);
		// This Vehicle is what Program.Driven finds, and the Collider above is what Trigger passes
		// to triggers.
		Add<Vehicle>(car);
		CarLights lights = Add<CarLights>(car);
		// Every lamp starts as a model with the off material, and the two spotlights start
		// inactive.
		lights.delay = 1;
		lights.lightOnMaterial = lightOn;
		lights.lightOnMaterialPovorot = turnOn;
		lights.lightOffMaterial = lightOff;
		lights.horn = new AudioClip { name = "horn" };
		lights.backLeftLight = Lamp("BackLeftLight", car);
		lights.backRightLight = Lamp("BackRightLight", car);
		lights.frontLeftLight = Lamp("FrontLeftLight", car);
		lights.frontRightLight = Lamp("FrontRightLight", car);
		lights.rearLight = Lamp("ReverseLight", car);
		lights.stopLight = Lamp("BrakeLight", car);
		lights.frontLight = Lamp("HeadLight", car);
		lights.spotlight1 = Go("Spotlight1", car.transform, false);
		lights.spotlight2 = Go("Spotlight2", car.transform, false);
		return car;
	}

	static Transform Category (Transform tuning, CarPartCategories name) {
		// The object is named after the enum value, and its index is that value's int, so Rims
		// gives 6.
		CarPartCategory category = Add<CarPartCategory>(Go(name.ToString(), tuning));
		category.carPartCategoryName = name;
		category.carPartCategoryIndex = (int)name;
		return category.transform;
	}

	static GameObject Part (Transform category, string name, int index, int price) {
		GameObject part = Go(name, category);
		CommonPart common = Add<CommonPart>(part);
		// The category name is read from the parent's CarPartCategory, so Part only works under a
		// transform made by Category.
		common.carPartCategoryName = category.GetComponent<CarPartCategory>().carPartCategoryName;
		common.carPartIndex = index;
		common.price = price;
		return part;
	}

	static GameObject Lamp (string name, GameObject car) {
		GameObject lamp = Go(name, car.transform);
		Model(lamp, lightOff);
		return lamp;
	}

	static void City () {
		// The cars come before the controllers, as in the garage.
		GameObject[] cars = { Car(0, null, false, new Transform[0]), Car(1, null, false, new Transform[0]) };
		// Both city cars are tagged Player and get no colour buttons. Main is tagged MAIN and
		// built before Missions, whose MissionsController looks it up by that tag in Awake.
		GameObject main = Go("Main", null, true, "MAIN");
		GameController game = Add<GameController>(main);
		GUIController gui = Add<GUIController>(main);
		Add<Timer>(main);
		Add<PlayerMoney>(main).preface = "Money: ";
		Add<TuningController>(main);
		ToggleControls controls = Add<ToggleControls>(main);
		ToggleCarDamage damage = Add<ToggleCarDamage>(main);
		MissionsController missions = Add<MissionsController>(Go("Missions"));
		game.loadingScene = "loading";
		game.menuScene = "menu";
		game.startPoint = Go("Spawn").transform;
		game.cars = cars;

		Transform canvas = Go("HUD").transform;
		gui.canvas = canvas;
		gui.speed = Label("Speed", canvas).gameObject;
		gui.money = Label("Money", canvas).gameObject;
		gui.panelTimer = Go("TimerPanel", canvas, true, "Untagged", 0, 60);
		Add<TranslatingPanel>(gui.panelTimer).delayBeforeHide = 1;
		gui.timer = Label("Timer", gui.panelTimer.transform).gameObject;
		gui.resetBtn = Button("Reset", canvas, game.ResetCar);
		gui.btnPause = Button("Pause", canvas, game.SetPause);
		// Both fields get the same panel.
		gui.pauseGUI = gui.pauseGui = Go("PausePanel", canvas, false);
		// Resume calls SetPause, just as the Pause button does.
		Button("Resume", gui.pauseGUI.transform, game.SetPause);
		Button("Restart", gui.pauseGUI.transform, game.OnBtnRestart);
		Button("Menu", gui.pauseGUI.transform, game.OnBtnMenu);
		gui.winGui = Go("WinPanel", canvas, false);
		Label("WinText", gui.winGui.transform, Strings.playerWin);
		gui.rewardAmount = Label("Reward", gui.winGui.transform).gameObject;
		// Continue passes true after a win and false after a loss, then hides its own panel.
		Button("WinContinue", gui.winGui.transform, () => missions.OnBtnContinueMissionComplete(true), gui.winGui);
		gui.loseGui = Go("LosePanel", canvas, false);
		Label("LoseText", gui.loseGui.transform, Strings.playerLose);
		Button("LoseContinue", gui.loseGui.transform, () => missions.OnBtnContinueMissionComplete(false), gui.loseGui);
		gui.briefing = Go("Briefing", canvas, false);
		gui.briefPic = Add<Image>(Go("BriefPic", gui.briefing.transform)).transform;
		gui.briefTxt = Label("BriefText", gui.briefing.transform).transform;
		// OK and Cancel each call the controller first and then hide the briefing.
		Button("BriefOk", gui.briefing.transform, missions.OnBtnBriefOk, gui.briefing);
		Button("BriefCancel", gui.briefing.transform, missions.OnBtnBriefCancel, gui.briefing);
		// Five panels and status labels, indexed by mission number minus one, which is how
		// MissionsController picks missionGui[curLevel - 1].
		gui.missionGui = new GameObject[5];
		gui.missionStatus = new Text[5];
		for (int i = 0; i < 5; i++) {
			// Each panel starts hidden at 60 up on the HUD.
			gui.missionGui[i] = Go("Mission" + (i + 1) + "Panel", canvas, false, "Untagged", 0, 60);
			TranslatingPanel panel = Add<TranslatingPanel>(gui.missionGui[i]);
			panel.movingImmediatly = true;
			panel.delayBeforeHide = 0.5f;
			gui.missionStatus[i] = Label("Mission" + (i + 1) + "Status", gui.missionGui[i].transform);
		}
		// The loading view and the three control views start hidden, while ControlSelect starts
		// shown.
		gui.loadingGui = Go("Loading", canvas, false);
		gui.controlGUI1 = Go("TiltControls", canvas, false);
		gui.controlGUI2 = Go("ArrowControls", canvas, false);
		gui.controlGUI3 = Go("WheelControls", canvas, false);
		gui.selectControl = Go("ControlSelect", canvas);
		var group = new Toggle[3];
		string[] toggleNames = { "GSensor", "Arrows", "Wheel" };
		for (int i = 0; i < 3; i++) {
			// Copy of i for the lambda: GSensor passes 0, Arrows 1 and Wheel 2.
			int type = i;
			Toggle toggle = group[i] = Add<Toggle>(Go(toggleNames[i], gui.selectControl.transform));
			// A toggle group: the one switched on switches the others off.
			toggle.onValueChanged.AddListener(on => {
				// Only a toggle being switched on acts; a false value returns at once.
				if (!on) return;
				foreach (Toggle other in group) if (other != toggle) other.isOn = false;
				controls.OnSelectControls(type);
			});
		}
		controls.toggleGSensor = group[0].gameObject;
		controls.toggleArrows = group[1].gameObject;
		controls.toggleWheel = group[2].gameObject;
		damage.toggleCarDamage = Go("CarDamage", gui.selectControl.transform);
		Add<Toggle>(damage.toggleCarDamage).onValueChanged.AddListener(damage.OnCarDamageToggle);
		// OK confirms the control choice first, then the damage setting.
		Button("SelectOk", gui.selectControl.transform, () => { controls.OnBtnOkSelectedControls(); damage.OnBtnOk(); });
		Transform carButtons = Go("CarButtons", canvas).transform;
		gui.panelCarButtons = new[] { carButtons.gameObject };
		// Lights looks up the player's car on every click, not once at build time.
		Button("Left", carButtons, () => Lights(game).OnLeftLight());
		Button("Right", carButtons, () => Lights(game).OnRightLight());
		Button("Hazard", carButtons, () => Lights(game).EmergencyLight());
		Button("Headlights", carButtons, () => Lights(game).FrontLight());
		Button("Horn", carButtons, () => Lights(game).Horn());

		GameObject camera = Go("MainCamera", null, true, "MainCamera");
		Add<Camera>(camera).farClipPlane = 100;
		Add<VehicleCamera>(camera).views = new[] { new Vector3(0, 2, -5), new Vector3(0, 3, -8) };
		// The navigator hangs under the camera, inactive, at (0, -1, 3).
		game.navigator = Go("Navigator", camera.transform, false, "Untagged", 0, -1, 3);
		Add<Navigator>(game.navigator);

		string[] briefs = { "Collect every coin in the city.", "Race through the checkpoints before the time runs out.",
			"Pick up the parcel and deliver it.", "Take the car from its container and deliver it in time.",
			"Pick up your girlfriend, show her the sights and bring her home." };
		var objects = new GameObject[5];
		missions.mission = new MissionDef2[5];
		// Mission i + 1 gets missionNum i + 1, an award of 500 × (i + 1) (500 for the first, 2500
		// for the fifth) and a point at x 30 × (i + 1), z 10. The point sits under the Missions
		// object, so its CheckCube reports to MissionsController.CheckCubeTriggered.
		for (int i = 0; i < 5; i++) {
			// Each mission object starts inactive.
			objects[i] = Go("Mission" + (i + 1), null, false);
			missions.mission[i] = new MissionDef2 {
				missionNum = i + 1, missionPoint = Item("Mission" + (i + 1) + "Point", missions.transform, 30 * (i + 1), 10),
				missionBrief = new Sprite { name = "Brief" + (i + 1) }, missionDef = briefs[i], missionObject = objects[i], moneyAward = 500 * (i + 1) };
		}
		Transform m = objects[0].transform;
		// The coins are Items under Mission1's object, so their triggers report to it.
		Add<Mission1>(objects[0]);
		Item("Coin1", m, 10, 30);
		Item("Coin2", m, 20, 40);
		Item("Coin3", m, 30, 50);

		m = objects[1].transform;
		Mission2 race = Add<Mission2>(objects[1]);
		race.missionIcon = missions.mission[1].missionPoint;
		race.timeToWin = 30;
		Item("Checkpoint1", m, 0, 50, "Checkpoint");
		Item("Checkpoint2", m, 0, 100, "Checkpoint");
		GameObject raceStart = Go("RaceStart", m);
		Add<StartPoint>(raceStart);
		// RaceStart is a trigger without a CheckCube, so show lists it under its own name.
		Add<Collider>(raceStart).isTrigger = true;
		race.startPoint = raceStart.transform;

		Mission3 delivery = Add<Mission3>(objects[2]);
		// The parcel, tagged DeliveryGO, is at x 50, and the drop, tagged DeliveryPoint, is at x
		// -50.
		delivery.objectToDelivery = Item("Parcel", objects[2].transform, 50, 0, "DeliveryGO");
		delivery.deliveryPoint = Item("Drop", objects[2].transform, -50, 0, "DeliveryPoint");

		m = objects[3].transform;
		Mission4 carDelivery = Add<Mission4>(objects[3]);
		game.mission4 = objects[3];
		carDelivery.missionIcon = missions.mission[3].missionPoint;
		carDelivery.startPoint = Go("CarStart", m, true, "Untagged", 60, 0, 60).transform;
		GameObject deliveryCar = Go("DeliveryCar", m, true, "Player");
		Add<Rigidbody>(deliveryCar);
		Add<Collider>(deliveryCar);
		// Tagged Player but with user input off, so Program.Driven skips it while input stays off.
		Add<Vehicle>(deliveryCar).readUserInput = false;
		Add<DamageParts>(deliveryCar).damageParts = new[] { Model(Go("DeliveryCarBody", deliveryCar.transform), paint) };
		carDelivery.carToDelivery = deliveryCar;
		carDelivery.takePoint = Item("Container", m, 60, 60, "TakePoint");
		carDelivery.deliveryPoint = Item("CarDrop", m, -60, 60, "DeliveryPoint");
		// The door stands at (60, 0, 62), just beyond the container's take point at (60, 0, 60).
		carDelivery.closedContainer = Go("ContainerDoor", m, true, "Untagged", 60, 0, 62);
		Model(carDelivery.closedContainer, marker);

		m = objects[4].transform;
		Mission5 date = Add<Mission5>(objects[4]);
		date.takePoint = Item("Girlfriend", m, 40, -40, "TakePoint");
		date.checkpoints = new[] { Item("Sight1", m, 80, -40, "Checkpoint"), Item("Sight2", m, 80, 40, "Checkpoint") };
		date.deliveryPoint = Item("Home", m, 0, -40, "DeliveryPoint");

		GameObject prizes = Go("Prizes");
		Add<PrizeMoney>(prizes).prizeAmount = 100;
		// The packs report to Prizes, the object that holds the PrizeMoney.
		Item("Pack1", prizes.transform, 5, 20);
		Item("Pack2", prizes.transform, -5, 20);

		Transform path = Go("TrafficPath").transform;
		GameObject traffic = Go("TrafficCar", null, true, "car", 10);
		SWS.bezierMove mover = Add<SWS.bezierMove>(traffic);
		// The four waypoints form a 20 by 40 rectangle: (10,0,40), (-10,0,40), (-10,0,0),
		// (10,0,0).
		mover.waypoints = new[] { Go("W0", path, true, "Untagged", 10, 0, 40).transform, Go("W1", path, true, "Untagged", -10, 0, 40).transform,
			Go("W2", path, true, "Untagged", -10).transform, Go("W3", path, true, "Untagged", 10).transform };
		Add<TrafficMove>(traffic).maxRange = 60;
		Add<Collider>(traffic).isTrigger = true;
		GameObject trafficMesh = Go("TrafficMesh", traffic.transform);
		Model(trafficMesh, paint);
		TrafficWheels trafficWheels = Add<TrafficWheels>(trafficMesh);
		trafficWheels.forwardWheels = Go("TrafficFrontWheels", trafficMesh.transform).transform;
		trafficWheels.rearWheels = Go("TrafficRearWheels", trafficMesh.transform).transform;
		trafficWheels.wheelDirection = Vector3.right;
		trafficWheels.speed = 1;

		GameObject sign = Go("Sign", null, true, "Untagged", 0, 3, 15);
		Model(sign, new Material("Billboard") { mainTexture = new Texture { name = "AdsTexture" } });
		Add<MovingTexture>(sign);
		Add<HidingTransparentMaterial>(sign);
	}

	/// <summary>
	/// Asks GameController for the player car on every call and takes its CarLights.
	/// </summary>
	static CarLights Lights (GameController game) => game.GetPlayerCar().GetComponent<CarLights>();

	static GameObject Go (string name, Transform parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0) {
		var go = new GameObject(name) { tag = tag };
		// Parenting with worldPositionStays false and then setting localPosition makes x, y and z
		// relative to the parent; active is set last.
		if (parent) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static T Add<T> (GameObject go) where T : Component, new() => go.AddComponent<T>();

	static Text Label (string name, Transform parent, string text = "", bool active = true) {
		Text label = Add<Text>(Go(name, parent, active));
		label.text = text;
		return label;
	}

	/// <summary>A button whose onClick calls the handler, then closes the dialog it sits in.</summary>
	static GameObject Button (string name, Transform parent, UnityAction click, GameObject closes = null, bool active = true) {
		GameObject go = Go(name, parent, active);
		Button button = Add<Button>(go);
		// Listeners run in the order added, so the handler runs before the dialog closes; a null
		// click or closes skips that step.
		if (click != null) button.onClick.AddListener(click);
		if (closes) button.onClick.AddListener(() => closes.SetActive(false));
		return go;
	}

	static GameObject Dialog (string name, Transform parent, string text, string yes, UnityAction onYes, string no) {
		GameObject dialog = Go(name, parent, false);
		Label(name + "Text", dialog.transform, text);
		Button(yes, dialog.transform, onYes, dialog);
		// With a null name there is no second button, as in the no-money dialog.
		if (no != null) Button(no, dialog.transform, null, dialog);
		return dialog;
	}

	static MeshFilter Model (GameObject go, Material material) {
		MeshFilter filter = Add<MeshFilter>(go);
		// Every model gets the same four-vertex quad, 2 wide on x and 4 long on z, named after its
		// object; DamageParts moves these vertices.
		filter.sharedMesh = new Mesh { name = go.name, vertices = new[] { new Vector3(-1, 0, -2), new Vector3(1, 0, -2), new Vector3(-1, 0, 2), new Vector3(1, 0, 2) } };
		Add<Renderer>(go).sharedMaterial = material;
		return filter;
	}

	/// <summary>A mission item: its child 0 is the CheckCube trigger that reports it.</summary>
	static GameObject Item (string name, Transform parent, float x, float z, string tag = "Untagged") {
		// The item sits at (x, 0, z) under parent, with its trigger child at the item's origin.
		GameObject item = Go(name, parent, true, tag, x, 0, z);
		GameObject cube = Go(name + "Trigger", item.transform);
		Add<CheckCube>(cube);
		Model(cube, marker);
		Add<Collider>(cube).isTrigger = true;
		return item;
	}
}
