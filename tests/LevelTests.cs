/*
 * Drives each of the ten levels through the inherited Play helpers and checks the scripted
 * outcomes the game logic must produce. Level starts a numbered level, optionally with a money
 * amount. Do runs text commands such as go, tap, shoot, attack, click, slide, wait and look, and
 * returns text that the asserts search. GM, Hero and Health reach the scene's objects. Timed
 * checks often use a pair of waits around the moment a delayed effect should fire, and tests that
 * play more than one level call Restart before each further one.
 */
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Levels are numbered from 1, so level n is GM.Levels[n - 1]. Find looks only at that level's
    /// direct children, by exact name.
    /// </summary>
    static Transform Child(int level, string name) => GM.Levels[level - 1].transform.Find(name);

    [Fact]
    public void EachLevelStartsAsItsSetUpSays()
    {
        // Each pass restarts, sets Quality and then starts the level. Level 1 runs at quality 0
        // and is expected to have no shadows, while levels 2 to 10 run at quality 1 with soft
        // shadows.
        for (var level = 1; level <= 10; level++)
        {
            Restart();
            PlayerPrefs.SetInt("Quality", level == 1 ? 0 : 1);
            Level(level, money: 75);
            Assert.True(GM.Levels[level - 1].activeSelf);
            Assert.Equal(1, GM.Levels.Count(l => l.activeSelf));
            // Positions are compared as ToString text, which rounds each axis to one decimal, so
            // drift below 0.05 still passes.
            Assert.Equal(Vector3.zero.ToString(), Hero.transform.position.ToString());
            Assert.Equal("$75", GM.DollarText.text);
            Assert.Equal(level == 1 ? LightShadows.None : LightShadows.Soft, GM.DiLight.GetComponent<Light>().shadows);
            Assert.Equal(level == 4, GM.PoliceVigo.activeSelf);
            Assert.Equal(level == 6, GM.Bank6.activeSelf);
            Assert.Equal(level >= 9, Hero.GetComponent<TPSA_PlayerController>().IsCrouched);
            if (level == 4) Assert.InRange(GM.PoliceVigo.transform.position.z, -40, -35);
            Assert.Contains("Banner Destroyed!", Do("wait 5"));
            // Expected weapon index by level: 3 and 4 give 6; 6, 7, 9 and 10 give 1; 1, 2, 5 and 8
            // give 0. Level 8 fails the level != 8 test and falls through to 0.
            var weapon = level == 3 || level == 4 ? 6 : level >= 6 && level != 8 ? 1 : 0;
            Assert.Equal(weapon, Hero.GetComponent<TPSA_WeaponController>().CurrentWeaponIndex);
        }
    }

    [Fact]
    public void Level1IntroHandsBackTheHeroAndShowsTheGoal()
    {
        Level(1);
        Assert.False(GM.HERO[0].activeSelf);
        Assert.True(Find("CutsceneFootage"));
        // The 33-second wait covers the intro. After it the hero is active again, the brother is
        // marked dead and the level goal shows.
        Do("wait 33");
        Assert.True(GM.HERO[0].activeSelf);
        Assert.True(Child(1, "Brother").GetComponent<Animator>().GetBool("PersonDead"));
        Assert.Contains("REached to last postion", Output);
        var screen = Do("look");
        Assert.Contains("Follow Green Circle you can Drive any Car", screen);
        Assert.Contains("GameplayUI", screen);
        Assert.True(Child(1, "EndPoint").gameObject.activeSelf);
    }

    [Fact]
    public void StoryFreezesTheHeroTypesEachLineAndStartsTheEnemies()
    {
        Level(2);
        // Reaching SPoint starts the story and takes control away. Each Next tap, one second
        // apart, shows the next line, and the second tap hands control back with weapon 6 drawn.
        Do("go SPoint", "wait 1");
        Assert.False(Hero.GetComponent<TPSA_PlayerController>().CanControll);
        Assert.Contains("DialogueText: They killed my brother.", Do("look"));
        Do("tap Next", "wait 1");
        Assert.Contains("DialogueText: Take this gun and find them.", Do("look"));
        Do("tap Next", "wait 1");
        Assert.True(Hero.GetComponent<TPSA_PlayerController>().CanControll);
        Assert.Equal(6, Hero.GetComponent<TPSA_WeaponController>().CurrentWeaponIndex);
        Assert.Contains("EnemyCounter: 0/1", Do("look"));
        Assert.True(Find("Thug(Clone)"));
    }

    [Fact]
    public void Level5StoryTakes200OrFailsWithoutIt()
    {
        Level(5, money: 250);
        // With 250 the story takes 200 and leaves 50. With 150 it takes nothing, and a second
        // later the not-enough-money message shows with timeScale 0 and the hero still frozen.
        Story();
        Assert.Equal(50, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Contains("Get a Car & Drive to Bank!", Do("look"));
        Assert.True(Child(5, "EndPoint").gameObject.activeSelf);
        Restart();
        Level(5, money: 150);
        Story();
        Assert.Equal(150, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Contains("Not Enough Money of $200", Do("wait 1", "look"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Hero.GetComponent<TPSA_PlayerController>().CanControll);
    }

    [Fact]
    public void HintPausesTheEnemiesUntilOk()
    {
        Level(6);
        // The agent is fetched before the hint, so the same component can be checked while the
        // hint is up and again after OK.
        var fighter = Find("BaseFighter").GetComponent<NavMeshAgent>();
        Do("go Hint");
        var screen = Do("look");
        Assert.Contains("HintText: Rob the bank!", screen);
        Assert.DoesNotContain("GameplayUI", screen);
        Assert.False(fighter.enabled);
        Do("tap OK", "wait 1");
        screen = Do("look");
        Assert.DoesNotContain("Rob the bank!", screen);
        Assert.Contains("GameplayUI", screen);
        Assert.True(fighter.enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EachPickupAdds25()
    {
        Level(2, money: 100);
        // Two pickups at 25 each: 100 + 25 + 25 = 150, saved in TotalMoney and shown on screen,
        // and the first pickup's object is gone.
        Do("go Cash1", "go Cash2");
        Assert.Equal(150, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Contains("Money: $150", Do("look"));
        Assert.False(Find("Cash1"));
    }

    [Fact]
    public void EndPointGivesSuccessHalfASecondLater()
    {
        Level(3);
        // Success is delayed: it is absent from the go step's own output and appears within the
        // next 0.15 seconds of waiting.
        Assert.DoesNotContain("Level Success", Do("go EndPoint"));
        Assert.Contains("Level Success", Do("wait 0.15"));
        Assert.Contains("Level Complete", Do("look"));
        Assert.False(Hero.GetComponent<TPSA_PlayerController>().CanControll);
    }

    [Fact]
    public void Level8EndPointShowsTheBombButtonWhileInside()
    {
        Level(8);
        Do("go EndPoint", "wait 1");
        var screen = Do("look");
        Assert.Contains("[BombPlantBtn]", screen);
        Assert.DoesNotContain("Level Complete", screen);
        Do("go StartPoint");
        Assert.DoesNotContain("[BombPlantBtn]", Do("look"));
    }

    [Fact]
    public void CarTakesTheHeroInAndOut()
    {
        Level(4);
        // The waits of 1.9 and then 0.2 seconds fall on either side of the moment, about two
        // seconds after the tap, when the hero is put in the car.
        Do("go ChangeCar", "tap CarBtn", "wait 1.9");
        Assert.False(GM.CarActivated);
        Do("wait 0.2");
        var car = Find("CityCar");
        Assert.True(GM.CarActivated);
        Assert.True(car.GetComponent<EVP.VehicleController>().enabled);
        Assert.False(GM.HeroRender.activeSelf);
        // While the hero drives, the police agent follows the car. After leaving it, the agent
        // follows the hero again, who stands at the car's StartPoint to one decimal.
        Assert.Same(car, GM.PoliceVigo.GetComponent<NavAgentMove>().FollowObject);
        Do("wait 1.5");
        Assert.True(car.transform.Find("HeadLight").gameObject.activeSelf);
        Do("go WalkTarget", "tap CarBtn", "wait 2.1");
        Assert.False(GM.CarActivated);
        Assert.True(GM.HeroRender.activeSelf);
        Assert.Equal(car.transform.Find("StartPoint").position.ToString(), Hero.transform.position.ToString());
        Assert.Same(Hero, GM.PoliceVigo.GetComponent<NavAgentMove>().FollowObject);
    }

    [Fact]
    public void ShootingHurtsKillsOnceAndDropsMoney()
    {
        Level(2);
        Story();
        var thug = Find("Thug(Clone)").GetComponent<MyEnemyAI>();
        // One shot takes the thug to 40 health and sets the bar's y scale to 0.4, which is 40 out
        // of 100. The thug then chases the hero.
        Do("shoot Thug(Clone)");
        Assert.Equal(40, thug.CurrentHealth);
        Assert.Equal(0.4f, thug.HealthBar.transform.localScale.y, 3);
        Assert.Same(Hero, thug.GetComponent<NavAgentMove>().FollowObject);
        // Two more shots kill the thug, and it is counted once (1/1). Its money stays hidden for 4
        // seconds and then appears with no parent. By 6 seconds the thug is destroyed, which the
        // Object bool conversion reports as false.
        Do("shoot Thug(Clone)", "shoot Thug(Clone)");
        Assert.True(thug.isDead);
        Assert.Contains("EnemyCounter: 1/1", Do("look"));
        Assert.False(thug.Money.activeSelf);
        Do("wait 4");
        Assert.True(thug.Money.activeSelf);
        Assert.Null(thug.Money.transform.parent);
        Do("wait 2");
        Assert.False(thug);
        var line = Hero.transform.Find("ShootOrigin").GetComponent<LineRenderer>();
        // A shot at a pickup rather than an enemy still draws the line, 100 units long to one
        // decimal.
        Do("shoot Cash1");
        Assert.Equal(100, Vector3.Distance(line.positions[0], line.positions[1]), 1);
    }

    [Fact]
    public void AllEnemiesDeadOpensTheGoalAndTheCarOnLevel7()
    {
        Level(7);
        Story();
        Assert.Contains("EnemyCounter: 0/2", Do("look"));
        // Two shots each kill the thug and the gunman (2/2). At 1.9 seconds the goal, car and
        // message show with time still running, and within 0.2 seconds more timeScale drops to 0.
        Do("shoot Thug(Clone)", "shoot Thug(Clone)", "shoot Gunman(Clone)", "shoot Gunman(Clone)", "wait 1.9");
        Assert.Equal("2/2", GM.EnemyGenerator.GetComponent<Generate_Prisoner>().EnemyCounterText.text);
        Assert.True(Child(7, "EndPoint").gameObject.activeSelf);
        Assert.True(Find("ChangeCar"));
        Assert.Contains("Get Car and Drive to Safe Place!", Do("look"));
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Level10BossBringsTheHelicopter()
    {
        Level(10);
        Story();
        Assert.True(Find("Boss(Clone)"));
        // Four shots leave the boss alive and the helicopter hidden. The fifth brings the
        // helicopter and removes level 10's end point.
        Do("shoot Boss(Clone)", "shoot Boss(Clone)", "shoot Boss(Clone)", "shoot Boss(Clone)");
        Assert.False(GM.Helicopter.activeSelf);
        Do("shoot Boss(Clone)");
        Assert.True(GM.Helicopter.activeSelf);
        Assert.False(Child(10, "EndPoint"));
        Assert.Contains("Destroy  Police Helicopter!", Do("look"));
    }

    [Fact]
    public void GunmanShootsThePlayerUntilTheLevelFails()
    {
        Level(7);
        Story();
        // After 3 seconds the gunman has drawn a pistol and done damage, leaving health between 80
        // and 95. Another 30 seconds of fire kills the hero, stops movement and fails the level.
        Do("wait 3");
        Assert.True(Find("Gunman(Clone)").GetComponent<Animator>().GetBool("Pistol"));
        Assert.Contains("Player Damage", Output);
        Assert.InRange(Health.CurrentHealth, 80, 95);
        Do("wait 30");
        Assert.True(Health.Herodie);
        Assert.True(Hero.GetComponent<Animator>().GetBool("PersonDead"));
        Assert.Equal(0, Hero.GetComponent<HeroCtrl>().moveSpeed);
        Assert.Contains("Level Failed", Do("look"));
    }

    [Fact]
    public void MeleeEnemyChasesStandsAndSwings()
    {
        Level(2);
        Story();
        // Standing at the melee marker for 2 seconds lets the thug reach the hero, stand still at
        // zero velocity and swing, costing some health.
        Do("go EnemyHandMarker", "wait 2");
        var thug = Find("Thug(Clone)");
        Assert.Same(Hero, thug.GetComponent<NavAgentMove>().FollowObject);
        Assert.Equal(0, thug.GetComponent<NavMeshAgent>().velocity.magnitude);
        Assert.True(thug.GetComponent<IsHittingScript>().isHitting);
        Assert.True(Health.CurrentHealth < 100);
    }

    [Fact]
    public void BaseFighterFiresEightBulletsAndStopsWhenDead()
    {
        Level(6);
        // Five seconds give eight bullets. The count still reads 8 five seconds after the two
        // killing shots, which shows the firing stopped; the agent is also off and the first walk
        // point is gone.
        Do("wait 5");
        Assert.Equal(8, Count("Bullet(Clone)"));
        var fighter = Find("BaseFighter").GetComponent<NavMeshAgent>();
        Do("shoot BaseFighter", "shoot BaseFighter", "wait 5");
        Assert.Equal(8, Count("Bullet(Clone)"));
        Assert.False(fighter.enabled);
        Assert.False(Find("WalkPos1"));
    }

    [Fact]
    public void PoliceBustThePlayerAndAWalkerGoesWhereClicked()
    {
        Level(4);
        // The click sends the Walker to the target, matching its x to one decimal, while the
        // police catch the player within 10 seconds. The caught state turns the police agent off
        // and makes its body kinematic.
        Do("click WalkTarget", "wait 10");
        Assert.Equal(Find("WalkTarget").transform.position.x, Find("Walker").transform.position.x, 1);
        Assert.Contains("Level Failed", Do("look"));
        Assert.False(GM.PoliceVigo.GetComponent<NavAgentMove>().enabled);
        Assert.True(GM.PoliceVigo.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void GrabbedCivilianStopsAndPcodeFails()
    {
        Level(3);
        // Touching a civilian grabs it and stops its agent without failing the level. Only
        // entering PCODE fails it.
        Assert.Contains("Grabbed MyPlayer", Do("go Civilian"));
        Assert.False(Find("Civilian").GetComponent<NavMeshAgent>().enabled);
        Assert.DoesNotContain("Level Failed", Do("look"));
        Do("go PCODE", "wait 1");
        Assert.Contains("Level Failed", Do("look"));
    }

    [Fact]
    public void CivilianReachingItsDestinationFailsAndPcodeHidesAfterTheThirdPosition()
    {
        Level(3);
        // By 11 seconds the civilian has logged index 2, its third position, and PCODE is hidden.
        // Twelve seconds later the civilian reaches its destination, which fails the level.
        Assert.Contains("I value:2", Do("wait 11"));
        Assert.False(Find("PCODE"));
        Do("wait 12");
        Assert.Contains("Level Failed", Do("look"));
    }

    [Fact]
    public void MacheteKillingACivilianFails()
    {
        Level(3);
        Do("go Bystander", "attack Bystander", "wait 1");
        Assert.True(Find("Bystander").GetComponent<Animator>().GetBool("PersonDead"));
        Assert.Contains("Level Failed", Do("look"));
    }

    [Fact]
    public void BankGateOpensAndClosesAfterFiveSeconds()
    {
        Level(6);
        var gate = Find("BankGate").transform;
        // After 1.5 seconds inside, the gate has risen to 4. Leaving brings it back to 0, and
        // Single checks that the OpenGate line was logged exactly once.
        Do("go BankGate", "wait 1.5");
        Assert.Equal(4, gate.localPosition.y);
        Do("go StartPoint");
        Assert.Equal(0, gate.localPosition.y);
        Assert.Single(Output.Split('\n'), l => l == "OpenGate");
    }

    [Fact]
    public void BombOutOfRangeSucceeds()
    {
        Level(8);
        // The waits of 13.9 and then 0.2 seconds fall on either side of the moment the hero hides
        // and time pauses on the move-out message.
        Do("go EndPoint", "wait 1", "tap BombPlantBtn", "wait 13.9");
        Assert.False(GM.HeroRender.activeSelf);
        Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Move out from Bomb Range!", Do("look"));
        Do("tap OK", "wait 0.5");
        // Half a second after OK the timer reads 09. Leaving the range and waiting 10 seconds lets
        // it reach 00 with the level complete.
        Assert.Contains("BombTimer: 09", Do("look"));
        Do("go StartPoint", "wait 10");
        Assert.Contains("BombTimer: 00", Do("look"));
        Assert.Contains("Level Complete", Do("look"));
    }

    [Fact]
    public void BombInRangeFailsAndHurts()
    {
        Level(8);
        // Waiting 14.1 seconds passes the move-out message before OK is tapped. Staying at the end
        // point for 10.5 seconds more fails the level and takes all health.
        Do("go EndPoint", "wait 1", "tap BombPlantBtn", "wait 14.1", "tap OK", "wait 10.5");
        Assert.Contains("Level Failed", Do("look"));
        Assert.Equal(0, Health.CurrentHealth);
        Assert.True(Health.Herodie);
    }

    [Fact]
    public void RewardedVideoGivesABonusLife()
    {
        Level(4);
        // Ten seconds of standing still on level 4 end in failure, which offers the video.
        // Watching it revives the hero with 50 health and move speed 2.5.
        Do("wait 10");
        Assert.Contains("Level Failed", Do("look"));
        Do("tap WatchVideo", "wait 1");
        var screen = Do("look");
        Assert.Contains("You got Bonus Life", screen);
        Assert.DoesNotContain("Level Failed", screen);
        Assert.Equal(50, Health.CurrentHealth);
        Assert.Equal(2.5f, Hero.GetComponent<HeroCtrl>().moveSpeed);
        Assert.False(Health.Herodie);
    }

    [Fact]
    public void CameraSliderSetsTheTargetHeight()
    {
        Level(2);
        // The slider value becomes the camera target's world height and is echoed in the camera
        // label.
        Do("slide 3.5");
        Assert.Equal(3.5f, GM.CamTarget.transform.position.y);
        Assert.Contains("CameraValue: Camera Target: 3.5", Do("look"));
    }

    [Fact]
    public void FadesAndMiniMapAndHitWindow()
    {
        Level(4);
        // Right after the car tap the fade image is fully opaque. It is transparent but still
        // active 2.1 seconds later, and hidden 2 seconds after that.
        Do("go ChangeCar", "tap CarBtn");
        var fade = GM.FadeInImg;
        Assert.Equal(1, fade.GetComponent<Image>().color.a);
        Do("wait 2.1");
        Assert.Equal(0, fade.GetComponent<Image>().color.a);
        Assert.True(fade.activeSelf);
        Do("wait 2");
        Assert.False(fade.activeSelf);

        // After the hero turns to face +x and 0.1 seconds pass, the minimap camera has copied the
        // hero's rotation, compared to one decimal.
        GM.HERO[0].transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        Do("wait 0.1");
        Assert.Equal(GM.HERO[0].transform.rotation.ToString(), Find("MiniMapCamera").transform.rotation.ToString());

        // This pain fade is built by hand, with its own GameObject as the fade object. Fading to
        // 0.8 alpha over 1 second reads about 0.4 at half time, and by 1.1 seconds the object is
        // destroyed.
        var pain = new GameObject("Pain").AddComponent<PainFade>();
        pain.painFadeObj = pain.gameObject;
        pain.FadeIn(new Color(1, 0, 0, 0.8f), new Texture2D(1, 1, TextureFormat.RGBA32, false), 1);
        Do("wait 0.5");
        Assert.Equal(0.4f, pain.GetComponent<GUITexture>().color.a, 1);
        Do("wait 0.6");
        Assert.False(pain);

        // A copy of the melee prefab has Attack1 set for 0.1 seconds. It is hitting at 1.0 seconds
        // and no longer at 1.2, which marks the end of the hit window.
        var enemy = UnityEngine.Object.Instantiate(GM.EnemyGenerator.GetComponent<Generate_Prisoner>().EnemyHand);
        var animator = enemy.GetComponent<Animator>();
        animator.SetBool("Attack1", true);
        Do("wait 0.1");
        animator.SetBool("Attack1", false);
        Do("wait 0.9");
        Assert.True(enemy.GetComponent<IsHittingScript>().isHitting);
        Do("wait 0.2");
        Assert.False(enemy.GetComponent<IsHittingScript>().isHitting);
    }
}
