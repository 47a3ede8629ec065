// The host's part: builds the menu scene (0) and the game scene (1) in code, as their scene files would hold
// them: objects, names, tags, layers, components and inspector values. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using CompleteProject;
using TorteTo;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes by direct field wiring. Some scripts instead look up objects by name, such as
/// "GameManager" and "UIManager", and Host searches from "Canvas". Those names must stay as they
/// are.
/// </summary>
public static class Scenes
{
    public const string Package = "com.samplegames.actiongame";
    /// <summary>
    /// The same SKU string goes into the purchase list and into RemoveAdsPurchase, so the button
    /// buys a product that the store component has registered.
    /// </summary>
    public const string RemoveAdsSku = "remove_ads";

    public static void Menu()
    {
        var camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.Add<Camera>();
        // The music starts playing at build time. SoundAwake1 keeps the object alive across scene
        // loads. The same object is handed to MainMenuController as BGMusic and to the music
        // toggle.
        var music = Obj("BGsound");
        music.Add<AudioSource>().Play();
        music.Add<SoundAwake1>();
        Obj("BtnTap").Add<AudioSource>();
        var ads = Obj("ConsoliAds").Add<ConsoliAds>();
        ads.rateUsURL = "https://play.google.com/store/apps/details?id=" + Package;
        ads.supportEmail = "support@samplegames.example";
        // Registers two products: a non-consumable one for removing ads and a consumable one for
        // cash.
        Obj("InAppPurchases").Add<PELDERIXInAppPurchases>().SKUS = new List<SKU> {
            new SKU { ID = RemoveAdsSku, productType = ProductType.NonConsumable },
            new SKU { ID = "cash_1000", productType = ProductType.Consumable } };

        // Host's Tap and Look search only under the object named "Canvas". UI meant to be seen is
        // therefore placed within 640 by 360 of the origin.
        var canvas = Obj("Canvas").transform;
        var menu = Obj("MainMenu", canvas);
        menu.Add<AudioSource>();
        var mmc = menu.Add<MainMenuController>();
        mmc.On = Art("On");
        mmc.Off = Art("Off");
        mmc.BGMusic = music;
        // Each entry pairs a button name with its action. Exit opens the popup rather than
        // quitting.
        var items = new (string, System.Action)[] { ("Play", mmc.PlayButton), ("Settings", mmc.ConfigurationBtnClicked),
            ("More", mmc.More), ("Rate", mmc.Rate), ("Privacy", mmc.PPBTn), ("Exit", () => mmc.AppExitClicked("popup")) };
        // Button i is placed at y = 200 - 60i, so Play is at 200, Settings at 140 and so on down
        // to Exit at -100. Each button starts on screen, and its tween's from point is 2000 to the
        // left.
        mmc.PlayButtons = items.Select((item, i) => Slide(Btn(item.Item1, menu.transform, item.Item2, 0, 200 - 60 * i).gameObject, false, true)).ToArray();
        // Created with no action, because the purchase component it calls does not exist yet. The
        // action is assigned two lines below.
        var removeAds = Btn("RemoveAds", menu.transform, null, 500, -300);
        var purchase = removeAds.gameObject.Add<RemoveAdsPurchase>();
        purchase.SKU = RemoveAdsSku;
        removeAds.onClick = purchase.BuyRemoveAds;

        // Starts parked 2000 below, so Tap and Look treat its buttons as not shown until its tween
        // brings it up.
        var config = mmc.ConfigurationPopUp = Slide(Obj("SettingsPopup", canvas), true);
        mmc.SoundButton = Btn("Sound", config.transform, mmc.SoundBtn, -150).gameObject;
        mmc.MusicButton = Btn("Music", config.transform, () => mmc.MusicBtn(music), 0).gameObject;
        mmc.QualityButton = Btn("Quality", config.transform, mmc.QualityBtn, 150).gameObject;
        Btn("OK", config.transform, mmc.OKButtonConfig, 0, -150);
        // Hidden by being inactive, not by a slide.
        var exit = mmc.appExitPopUp = Obj("ExitPopup", canvas, active: false);
        Label("ExitText", exit.transform, "Do you want to exit?");
        Btn("Yes", exit.transform, () => mmc.AppExitClicked("Yes"), -100, -100);
        Btn("No", exit.transform, () => mmc.AppExitClicked("No"), 100, -100);

        var popup = mmc.LevelSelectPopUp = Slide(Obj("LevelSelectPopUp", canvas), true);
        var selection = Obj("LevelSelection", popup.transform);
        selection.Add<AudioSource>();
        var lss = selection.Add<LevelSelectionSMR>();
        lss.MMC = mmc;
        lss.MainCamera = camera;
        lss.LevelBtnParent = Obj("Levels", popup.transform);
        for (var n = 1; n <= 10; n++)
        {
            // The for variable is shared across iterations. Without this copy, every button would
            // pass 11. Each lambda captures its own level number.
            var level = n;
            // The x position is -400 + 200 * ((n - 1) % 5), and the first five buttons sit at y
            // 100. For example, level 1 is at -400, level 5 at 400, and level 6 wraps back to -400
            // at y -50.
            var button = Btn("Level" + n, lss.LevelBtnParent.transform, () => lss.LevelSelectBtnPressed(level), -400 + 200 * ((n - 1) % 5), n <= 5 ? 100 : -50);
            Obj("Lock", button.transform).Add<Image>();
        }
        lss.BackBtn = Btn("Back", popup.transform, lss.BackBtnPressed, -500, 250).gameObject;
        // The bar sits under an inactive Loading object and starts at fill 0.
        lss.LoadingBarimg = Obj("LoadingBar", Obj("Loading", canvas, active: false).transform).Add<Image>();
        lss.LoadingBarimg.fillAmount = 0;

        var promo = Btn("CrossPromo", canvas, null, 500, 250);
        // Alpha 0 makes the Host's Shown test treat this button as not shown.
        promo.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        var crossPromo = promo.gameObject.Add<CustomCrossPromo>();
        crossPromo.ApplicationPackage = Package;
        crossPromo.is3DGame = true;
        promo.onClick = crossPromo.onClick;
    }

    public static void Game()
    {
        var canvas = Obj("Canvas").transform;
        var gm = Obj("GameManager").Add<MyGameManager>();
        var uimObject = Obj("UIManager");
        // The UIManager and the RewardScript share one object, which is found by the name
        // "UIManager".
        var uim = gm.UIM = uimObject.Add<UIManager>();
        var reward = uimObject.Add<RewardScript>();
        var tap = Obj("BtnTap").Add<AudioSource>();
        var hints = Obj("HintControl").Add<HintManager>();
        var story = Obj("StoryManager").Add<StoryManager>();
        reward.GM = story.GM = gm;
        reward.UIM = story.UIM = uim;
        story.HM = hints;

        var gameplay = uim.GameplayUI = Obj("GameplayUI", canvas);
        gm.DollarText = Label("Money", gameplay.transform, "", 300);
        var counter = Label("EnemyCounter", gameplay.transform, "", 250);
        var heroControls = Obj("HeroControls", gameplay.transform);
        // The weapon switch sits at (500, -150) on the gameplay panel.
        gm.WeaponChange = Obj("WeaponChange", gameplay.transform, 500, -150);
        var carButton = Btn("CarBtn", gameplay.transform, gm.ChangePC, 500, 0).gameObject;
        // Hidden until the hero steps on a car's ChangeCar marker, which shows it. Pressing it
        // calls ChangePC.
        carButton.SetActive(false);
        var slider = Obj("CameraSlider", gameplay.transform, -500);
        // The slider starts at 2. CameraSet gets a label for its value and, further down, the
        // hero's CamTarget.
        slider.Add<Slider>().value = 2;
        var cameraSet = slider.Add<CameraSet>();
        cameraSet.tx = Label("CameraValue", slider.transform);
        // A single inactive hint panel and a single text are shared by the game manager, the hint
        // manager, the reward script, the tutorial and the level 6 hint.
        var hintPanel = gm.HintPanel = hints.HintPanel = reward.HintPanel = Obj("HintPanel", canvas, active: false);
        gm.HintText = hints.HintPanelText = reward.HintText = Label("HintText", hintPanel.transform);
        hints.btnTap = tap;
        Btn("OK", hintPanel.transform, hints.HintOKButtonPressed, 0, -100);
        var dialogue = story.DialoguePanel = Obj("DialoguePanel", canvas, 0, -200, active: false);
        story.DialogueText = Label("DialogueText", dialogue.transform);
        story.NextButton = Btn("Next", dialogue.transform, story.DialogueOkButton, 300, -50).gameObject;
        // Starts parked 2000 below the screen.
        var fail = uim.LevelFailPanel = Slide(Obj("LevelFailPanel", canvas), true);
        gm.GameOverText = Label("GameOverText", fail.transform, "Level Failed", 100);
        gm.RewardedVideoText = Label("RewardedVideoText", fail.transform, "Continue by Watching Video");
        Btn("WatchVideo", fail.transform, ConsoliPELDERIXUtills.showRewardedVideo, 0, -100);
        Btn("Menu", fail.transform, uim.MenuBtnPressed, 0, -200);
        var success = uim.LevelSuccessPanel = Obj("LevelSuccessPanel", canvas, active: false);
        Label("SuccessText", success.transform, "Level Complete");
        Btn("Menu", success.transform, uim.MenuBtnPressed, 0, -200);
        gm.FadeInImg = Obj("FadeImage", canvas, active: false);
        gm.FadeInImg.Add<Image>();
        gm.FadeInImg.Add<FadeinFadeOut>();
        // PlayerHealth flashes this inactive image on each hit.
        var blood = Obj("ScreenBlood", canvas, active: false);
        blood.Add<Image>();

        gm.DiLight = Obj("Directional Light");
        gm.DiLight.Add<Light>();
        gm.CarStart = gm.gameObject.Add<AudioSource>();
        // The rig is at (0, 3, -5) and tagged MainCamera.
        var rig = gm.TPSCam = Obj("CameraRig", null, 0, 3, -5);
        rig.tag = "MainCamera";
        rig.Add<Camera>();
        rig.Add<TPSA_PlayerCamera>();
        var hero = Obj("Hero", null, 50, 0, 50);
        // Tagged "MyPlayer", which ChangeCar tests on trigger entry.
        hero.tag = "MyPlayer";
        hero.layer = LayerMask.NameToLayer("Player");
        hero.Add<TPSA_PlayerController>();
        hero.Add<TPSA_WeaponController>();
        hero.Add<HeroCtrl>();
        hero.Add<Animator>();
        hero.Add<AudioSource>();
        hero.Add<PlayerHealth>().ScreenBlood = blood;
        // A solid 1 by 2 by 1 body whose bottom rests at the hero's origin.
        Box(hero, 1, 2, 1, false);
        var muzzle = Obj("ShootOrigin", hero.transform, 0, 1.5f, 0.5f);
        muzzle.Add<ParticleSystem>();
        muzzle.Add<LineRenderer>();
        var gun = hero.Add<PlayerShooting>();
        gun.ShootOrigin = muzzle;
        gun.faceLight = muzzle.Add<Light>();
        // Built disabled. Host.Attack switches it on only for the swing.
        Box(Obj("Machete", hero.transform, 0, 0.5f, 1), 1, 1, 2, true).enabled = false;
        gm.HeroRender = Obj("HeroRender", hero.transform);
        gm.HeroRender.Add<MeshRenderer>();
        gm.CamTarget = Obj("CamTarget", hero.transform, 0, 2);
        cameraSet.CameraTarget = gm.CamTarget.transform;
        // The order matters: [0] is the camera rig, [1] the hero and [2] the controls. Host reads
        // HERO[1] as the hero.
        gm.HERO = new[] { rig, hero, heroControls };
        gm.MiniMap = Obj("MiniMap");
        gm.MiniMap.Add<bl_MiniMap>();
        Obj("MiniMapCamera").Add<MiniMapSetTarget>().CameraMov = rig;

        gm.MYCAR = new[] { Obj("CarCamera", active: false), Obj("CarControls", canvas, active: false) };
        // The car is at x -10, kinematic, with its vehicle scripts disabled. Host.Go refuses to
        // drive it in this state.
        var car = Obj("CityCar", null, -10);
        car.tag = "Vehicle";
        car.Add<Rigidbody>().isKinematic = true;
        car.Add<EVP.VehicleController>().enabled = false;
        car.Add<EVP.VehicleAudio>().enabled = false;
        car.Add<EVP.VehicleStandardInput>().enabled = false;
        Box(car, 2, 1.5f, 4, false);
        // ChangeCar stores transform.root as the current car. That is this car, since the car has
        // no parent. The marker is a 2 by 2 by 2 trigger at local x 2.5.
        var marker = Obj("ChangeCar", car.transform, 2.5f);
        marker.Add<MeshRenderer>();
        Box(marker, 2, 2, 2, true);
        marker.Add<ChangeCar>().CarBtn = carButton;
        Obj("StartPoint", car.transform, 4.5f);
        Obj("Audio", car.transform, active: false).Add<AudioSource>();
        Obj("HeadLight", car.transform, 0, 1, 2, false).Add<Light>();
        gm.CityCars = new[] { car };
        Obj("Vehicle Manager").Add<EVP.VehicleManager>().vehicles = new[] { car };

        // The police car is inactive at z -40. Its NavMeshAgent, at speed 4, follows the hero.
        var police = gm.PoliceVigo = Obj("PoliceCar", null, 0, 0, -40, false);
        police.Add<Rigidbody>();
        police.Add<Animator>();
        Box(police, 2, 1.5f, 4, false);
        police.Add<NavMeshAgent>().speed = 4;
        var chase = police.Add<NavAgentMove>();
        chase.police = true;
        chase.FollowObject = hero;
        // The Busted trigger, at 3 by 2 by 5, is larger than the car's 2 by 1.5 by 4 body.
        Box(Obj("Busted", police.transform), 3, 2, 5, true).gameObject.Add<Busted>();

        // The inactive parent keeps the coin, the bullet and the enemy templates inactive in the
        // hierarchy.
        var prefabs = Obj("Prefabs", active: false).transform;
        var coin = Obj("MoneyParticle", prefabs);
        coin.Add<ParticleSystem>();
        var bullet = Obj("Bullet", prefabs);
        var generator = gm.EnemyGenerator = Obj("EnemyGenerator");
        var gp = generator.Add<Generate_Prisoner>();
        // The generator starts disabled, with an empty MenPos list.
        gp.enabled = false;
        gp.EnemyCounterText = counter;
        gp.MenPos = new GameObject[0];
        gp.Laugh = generator.Add<AudioSource>();
        // Of the three templates, only the Gunman gets a gun. The Boss is also tagged "Boss".
        gp.EnemyHand = Enemy("Thug", prefabs, coin, false);
        gp.EnemySword = Enemy("Gunman", prefabs, coin, true);
        gp.Boss = Enemy("Boss", prefabs, coin, false);
        gp.Boss.tag = "Boss";

        // Ten inactive level roots are created, and each gets a StartPoint at its origin.
        var levels = gm.Levels = Enumerable.Range(1, 10).Select(n => Obj("Level" + n, active: false)).ToArray();
        foreach (var level in levels) Obj("StartPoint", level.transform);
        var level1 = levels[0].transform;
        var tutorial = Obj("Tutorial", level1).Add<Level1Tutorial>();
        tutorial.GM = gm;
        tutorial.UIM = uim;
        tutorial.HintPanel = hintPanel;
        tutorial.HintText = gm.HintText;
        // The tutorial's end point is at z 30 and starts inactive.
        tutorial.Endpoint = Goal(level1, 30, false, gm, uim);
        tutorial.WalkerCar1 = Obj("WalkerCar", level1, 20, 0, 20, false);
        tutorial.TCamera = Obj("CutsceneCamera", level1, 0, 5, -10, false);
        tutorial.Cam2Pos = Obj("Cam2Pos", level1, 10, 5, 10).transform;
        tutorial.CanvasFootage = Obj("CutsceneFootage", canvas, active: false);
        tutorial.FireParticle = Obj("FireParticle", level1, 25, 1, 15, false);
        // The brother walks through four positions, with his BroAi disabled at start.
        tutorial.TBrother = Walker("Brother", level1, new Vector3(20, 0, 0), new Vector3(20, 0, 5), new Vector3(20, 0, 10), new Vector3(20, 0, 15));
        tutorial.TBrother.GetComponent<BroAi>().enabled = false;
        tutorial.GunMen = Walker("Gunmen", level1, new Vector3(30, 0, 20), new Vector3(26, 0, 17));
        tutorial.GunMen.SetActive(false);

        var level2 = levels[1].transform;
        StoryAt(level2, story, gm, "They killed my brother.", "Take this gun and find them.");
        Marker(level2, "EnemyHand", 0, 20);
        Pickup("Cash1", level2, 5, 0);
        Pickup("Cash2", level2, 5, 3);
        Goal(level2, 30, false, gm, uim);

        var level3 = levels[2].transform;
        // Tag comparisons match the exact text, so this string has to stay exactly as written.
        var bystander = Obj("Bystander", level3, -5, 0, 5);
        bystander.tag = "Civillian";
        bystander.Add<Animator>();
        bystander.Add<CivilianAi>();
        Box(bystander, 1, 2, 1, false);
        // The civilian walks through five positions. EnterFail sits both on its own trigger and on
        // a trigger 3 ahead of it.
        var civilian = Walker("Civilian", level3, new Vector3(10, 0, 10), new Vector3(15, 0, 10), new Vector3(20, 0, 10), new Vector3(25, 0, 10), new Vector3(40, 0, 10));
        civilian.Add<EnterFail>();
        Box(civilian, 1, 2, 1, true);
        Box(Obj("PCODE", civilian.transform, 0, 0, 3), 2, 2, 2, true).gameObject.Add<EnterFail>();
        Box(Obj("EnemyDestination", level3, 40, 0, 10), 2, 2, 2, true).tag = "EnemyDestination";
        Goal(level3, 30, true, gm, uim);

        var level4 = levels[3].transform;
        // Placed at the police car's own start point, (0, 0, -40).
        Obj("PolicePos", level4, 0, 0, -40);
        var walker = Obj("Walker", level4, 20, 0, -5);
        walker.Add<NavMeshAgent>();
        walker.Add<Animator>();
        walker.Add<NavAgentMove>();
        Box(Obj("WalkTarget", level4, 20, 0, 5), 1, 0.1f, 1, false);
        // Level 4's end point is at z 60 and starts active.
        Goal(level4, 60, true, gm, uim);

        var level5 = levels[4].transform;
        StoryAt(level5, story, gm, "A car costs $200.");
        Goal(level5, 40, false, gm, uim);

        var level6 = levels[5].transform;
        // A 2 by 2 by 2 trigger with its own hint text, using the shared panel and an arrow 2
        // above it.
        var hint = Obj("Hint", level6, -6, 0, 8).Add<HintManager>();
        Box(hint.gameObject, 2, 2, 2, true);
        hint.HintPanel = hintPanel;
        hint.HintPanelText = gm.HintText;
        hint.HintText = "Rob the bank!";
        hint.btnTap = tap;
        hint.HintRotator = Obj("Arrow", hint.transform, 0, 2);
        // The bank is at world x 30, outside any level, and starts inactive. Its gate tween lifts
        // the gate 4 in local y.
        gm.Bank6 = Obj("Bank", null, 30, 0, 0, false);
        var gate = Obj("BankGate", gm.Bank6.transform);
        Box(gate, 4, 3, 1, true);
        var lift = gate.Add<TweenPosition>();
        lift.to = new Vector3(0, 4, 0);
        gate.Add<BankGate>();
        // With follows set to false, this fighter gets no NavAgentMove. It sits at local z 20 and
        // patrols between points 5 to each side.
        var fighter = Enemy("BaseFighter", level6, coin, false, false);
        fighter.transform.localPosition = new Vector3(0, 0, 20);
        var baseFight = fighter.Add<EnemyBaseFight>();
        baseFight.walkPos = new[] { Obj("WalkPos1", fighter.transform, -5), Obj("WalkPos2", fighter.transform, 5) };
        baseFight.Origin = Obj("Origin", fighter.transform, 0, 1.5f).transform;
        baseFight.Bullet = bullet;
        Goal(level6, 40, true, gm, uim);

        var level7 = levels[6].transform;
        StoryAt(level7, story, gm, "The gang hides here.");
        Marker(level7, "EnemyHand", -8, 15);
        Marker(level7, "EnemySword", 6, 12);
        Goal(level7, 40, false, gm, uim);

        var level8 = levels[7].transform;
        Goal(level8, 20, true, gm, uim);
        var bombSite = Obj("BombSite", level8, 0, 0, 20);
        // The bomb site's 10 by 4 by 10 trigger sits at the same z as the level's end point, and
        // it starts disabled.
        Box(bombSite, 10, 4, 10, true).enabled = false;
        var bomb = bombSite.Add<BombPlant>();
        bomb.GM = gm;
        bomb.UIM = uim;
        bomb.BombTimeObj = Obj("BombTimer", canvas, 0, 300, active: false);
        bomb.BombTimer = bomb.BombTimeObj.Add<Text>();
        // The plant button starts hidden and calls BombPlantingStart.
        gm.BombPlantBtn = Btn("BombPlantBtn", canvas, bomb.BombPlantingStart, 300, -200).gameObject;
        gm.BombPlantBtn.SetActive(false);
        gm.HeroBomb = Obj("HeroBomb", null, 0, 0, 20, false);
        gm.HeroBomb.Add<Animator>();
        gm.MainBomb = Obj("MainBomb", null, 0, 0, 20, false);
        gm.BlastParticles = Obj("BlastParticles", null, 0, 0, 20, false);

        var level9 = levels[8].transform;
        StoryAt(level9, story, gm, "Stay low.");
        Marker(level9, "EnemyHand", 0, 15);
        Goal(level9, 40, false, gm, uim);

        var level10 = levels[9].transform;
        StoryAt(level10, story, gm, "Their boss is here.");
        // Level 10 uses the tag "EnemyHand2" and gets no Goal.
        Marker(level10, "EnemyHand2", 0, 15);
        gm.Helicopter = Obj("Helicopter", null, 0, 20, 30, false);
        gm.HeliPlayerCube = Obj("HeliPlayerCube", null, 0, 0, 30, false);
    }

    /// <summary>
    /// Builds a shootable enemy. It has a capsule raised 1, an agent at speed 3 that stops at 1.2,
    /// melee parts, a 12 by 3 by 12 vision trigger and a hidden money pickup. Gunmen also get a gun
    /// and an attack trigger of radius 8.
    /// </summary>
    static GameObject Enemy(string name, Transform parent, GameObject coin, bool gunman, bool follows = true)
    {
        var enemy = Obj(name, parent);
        enemy.layer = LayerMask.NameToLayer("Shootable");
        enemy.Add<CapsuleCollider>().center = new Vector3(0, 1, 0);
        var agent = enemy.Add<NavMeshAgent>();
        agent.speed = 3;
        agent.stoppingDistance = 1.2f;
        enemy.Add<Animator>();
        var ai = enemy.Add<MyEnemyAI>();
        // A follower chases with police set to true.
        if (follows) enemy.Add<NavAgentMove>().police = true;
        enemy.Add<AIEnemyHit>();
        enemy.Add<IsHittingScript>();
        // The health bar sits under a holder 2.2 above the enemy.
        ai.HealthBar = Obj("HealthBar", Obj("HealthBarHolder", enemy.transform, 0, 2.2f).transform);
        ai.forearm = Obj("Forearm", enemy.transform, 0, 0.7f, 0.8f);
        ai.forearm.Add<SphereCollider>().isTrigger = true;
        ai.forearm.Add<WeaponHit>();
        Box(Obj("Vision", enemy.transform), 12, 3, 12, true).gameObject.Add<EnemyVision>();
        ai.Money = Obj("Money", enemy.transform, 0, 0, 0, false);
        Box(ai.Money, 1, 1, 1, true);
        ai.Money.Add<AudioSource>();
        ai.Money.Add<CollectMoney>();
        ai.moneyParticle = coin;
        if (gunman)
        {
            var gun = Obj("Gun", enemy.transform, 0.3f, 1.5f, 0.5f);
            gun.Add<MeshRenderer>().enabled = false;
            gun.Add<ParticleSystem>();
            gun.Add<LineRenderer>();
            gun.Add<AudioSource>();
            var shooting = gun.Add<EnemyShooting>();
            shooting.ShootingOrigin = gun;
            shooting.faceLight = gun.Add<Light>();
            var range = Obj("AttackRange", enemy.transform).Add<SphereCollider>();
            range.radius = 8;
            range.isTrigger = true;
            var attack = range.gameObject.Add<EnemyShootingAttack>();
            attack.EnemyShoots = shooting;
            attack.Gun = gun;
        }
        return enemy;
    }

    static GameObject Walker(string name, Transform parent, Vector3 at, params Vector3[] positions)
    {
        var walker = Obj(name, parent, at.x, at.y, at.z);
        var agent = walker.Add<NavMeshAgent>();
        agent.speed = 1.5f;
        agent.stoppingDistance = 0.5f;
        walker.Add<Animator>();
        // The positions are created as siblings under the same parent, not as children, so they
        // stay put while the walker moves. For example, "Brother" gets BrotherPos1 through
        // BrotherPos4.
        walker.Add<BroAi>().KillPosition = positions.Select((p, i) => Obj(name + "Pos" + (i + 1), parent, p.x, p.y, p.z)).ToArray();
        return walker;
    }

    static GameObject Goal(Transform level, float z, bool active, MyGameManager gm, UIManager uim)
    {
        // The active flag lets some levels reveal their end point only later.
        var goal = Obj("EndPoint", level, 0, 0, z, active);
        Box(goal, 3, 2, 3, true);
        var end = goal.Add<EndPoint>();
        end.GM = gm;
        end.UIM = uim;
        return goal;
    }

    static void StoryAt(Transform level, StoryManager manager, MyGameManager gm, params string[] lines)
    {
        // Each story trigger sits at z 5 in its level and plays the lines given.
        var point = Obj("SPoint", level, 0, 0, 5);
        Box(point, 2, 2, 2, true);
        point.Add<MeshRenderer>();
        var story = point.Add<StoryPoint>();
        story.Dialogues = lines;
        story.SManager = manager;
        story.GM = gm;
    }

    /// <summary>
    /// Names the object with the tag plus "Marker" and tags it with the tag itself.
    /// </summary>
    static void Marker(Transform level, string tag, float x, float z) => Obj(tag + "Marker", level, x, 0, z).tag = tag;

    static void Pickup(string name, Transform level, float x, float z)
    {
        var cash = Obj(name, level, x, 0, z);
        Box(cash, 1, 1, 1, true);
        cash.Add<AudioSource>();
        cash.Add<CollectMoney>();
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        // The parent is set first, so x, y and z are relative to it. A null parent means world
        // coordinates.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(this GameObject g) where T : Component, new() => g.AddComponent<T>();

    static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger)
    {
        var box = g.Add<BoxCollider>();
        box.size = new Vector3(x, y, z);
        // Lifts the center by half the height, so the box spans from the origin upward. For
        // example, a height of 2 gives a center of 1 and a span from 0 to 2.
        box.center = new Vector3(0, y / 2, 0);
        box.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, Transform parent, string text = "", float y = 0)
    {
        var label = Obj(name, parent, 0, y).Add<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, Transform parent, System.Action onClick, float x = 0, float y = 0)
    {
        var g = Obj(name, parent, x, y);
        // Every button gets an Image, which Shown's alpha check and Look's sprite and fill output
        // read.
        g.Add<Image>();
        var button = g.Add<Button>();
        button.onClick = onClick;
        return button;
    }

    /// <summary>Slides between its place on screen (to) and 2000 below or left of it (from); a hidden one starts there.</summary>
    static GameObject Slide(GameObject g, bool hidden, bool left = false)
    {
        var tween = g.Add<TweenPosition>();
        // The on-screen spot is captured before any move. For example, Play at (0, 200) sliding
        // left gets a from point of (-2000, 200), while a hidden popup at (0, 0) is moved to (0,
        // -2000).
        tween.to = g.transform.localPosition;
        tween.from = tween.to + (left ? new Vector3(-2000, 0, 0) : new Vector3(0, -2000, 0));
        tween.duration = 0.5f;
        if (hidden) g.transform.localPosition = tween.from;
        return g;
    }

    /// <summary>
    /// Builds a blank 1 by 1 sprite with a centered pivot, whose texture carries the given name.
    /// </summary>
    static Sprite Art(string name) =>
        Sprite.Create(new Texture2D(1, 1, TextureFormat.RGBA32, false) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
}
