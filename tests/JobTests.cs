/*
 * Drives the game through scripted input commands and checks the state and printed log that
 * result, with one test for each feature: startup, moving, looking, each weapon, the bear's
 * patrol, duel and death, building, the campfire, items and cold. xUnit makes a new instance for
 * each test, so the GameTest constructor rebuilds the scene, reseeds Random with 1 and points
 * Console at a fresh writer every time, and nothing carries over between tests. Time moves only
 * through the "wait" commands passed to Play, so each assertion reads the state left by the last
 * wait. Press, Tilt, Place, WalkToCampfire and Duel from GameTest expand into command lists with
 * short 0.02 s waits between their steps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// One test for each job of the game.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// One 0.1 s wait runs the first frames, so the checks below see the scene after startup rather
    /// than as it was built.
    /// </summary>
    [Fact]
    public void Start()
    {
        Play("wait 0.1");
        Assert.DoesNotContain("Exception", Printed);
        Assert.Contains("sound: wind", Printed);
        Assert.True(Active("Apple") && Active("Water"));
        Assert.False(Active("InteractPanel") || Active("SleepPanel") || Active("CampfirePanel"));
        Slider health = Find<Slider>("HealthSlider");
        // Comparing a tuple checks both slider bounds in one assertion and shows both values if it
        // fails.
        Assert.Equal((0f, 100f), (health.minValue, health.maxValue));
    }

    /// <summary>
    /// Measures the walk by z alone, which assumes the player starts facing +z; the forward axis
    /// stays held until "axis Vertical 0" resets it.
    /// </summary>
    [Fact]
    public void Move()
    {
        Play("axis Vertical 1", "wait 1");
        float walked = Host.Find("Player").transform.position.z;
        Assert.InRange(walked, 4f, 5.1f);
        Assert.Contains("sound: step", Printed);
        Assert.NotEqual(0f, Host.Find("MainCamera").transform.localPosition.x);
        Play("press sprint", "wait 1");
        // The sprint must cover 9 to 10.1 units in the same one second that walking covered 4 to
        // 5.1, about twice as far.
        Assert.InRange(Host.Find("Player").transform.position.z - walked, 9f, 10.1f);
        Assert.True(Find<Camera>("MainCamera").fieldOfView > 60f);
        Play("release sprint", "wait 1.5", "axis Vertical 0");
        Assert.Equal(60f, Find<Camera>("MainCamera").fieldOfView);
        // Press spends only 0.04 s, so the height is read while the player is still in the air.
        Press("Jump");
        Assert.True(Host.Find("Player").transform.position.y > 1.1f);
        Assert.Equal(90f, Survival.stamina);
        // Splitting on the marker gives one more piece than there are matches, so a log with two
        // landings splits into three; comparing lengths before and after the 2 s wait counts
        // exactly one new landing.
        int landings = Printed.Split("sound: land").Length;
        Play("wait 2");
        Assert.Equal(landings + 1, Printed.Split("sound: land").Length);
        // Starting at (3, 1, 1) and walking forward for 0.5 s must carry the apple beyond z = 3.5,
        // so the player has to push it rather than be stopped.
        Host.Find("Player").transform.position = new Vector3(3f, 1f, 1f);
        Play("axis Vertical 1", "wait 0.5");
        Assert.True(Host.Find("Apple").transform.position.z > 3.5f);
    }

    /// <summary>
    /// Yaw is read from the player's own transform and pitch from the camera's, after both mouse
    /// axes are held at 1 for 0.3 s.
    /// </summary>
    [Fact]
    public void Look()
    {
        Play("axis Mouse X 1", "axis Mouse Y 1", "wait 0.3");
        Assert.True(Host.Find("Player").transform.forward.x > 0.3f);
        Assert.True(Host.Find("MainCamera").transform.forward.y > 0.3f);
    }

    [Fact]
    public void Melee()
    {
        // The weapons are equipped in turn in the same scene, and each one's animator must print
        // its own hit.
        foreach (string weapon in new[] { "Axe", "BoneClub", "PickAxe", "StoneHatchet" })
        {
            Play("equip " + weapon);
            Press("attack");
            Assert.Contains(weapon + " animator: hit", Printed);
        }
    }

    [Fact]
    public void AssaultRifle()
    {
        // The bear is put 15 units ahead; BearDuel shows that at 3 units a duel starts instead of
        // plain shooting.
        BearAt(15f);
        Play("equip AssaultRifle");
        Press("attack");
        // The bear starts at 100 health, as BearDuel checks, so one assault shot deals 10.
        Assert.Equal(90f, Bear.currentHealth);
        Assert.Contains("sound: assaultFire", Printed);
        Assert.Contains("shown: MuzzleFlash(Clone)", Printed);
        Assert.NotEqual(0f, Host.Find("RecoilHolder").transform.localRotation.x);
        // One shot leaves 29 rounds and 2 magazines. After the ammo is emptied, a second reload
        // press during the first must not use another magazine, so 2 drops only to 1, and the
        // rounds return to 30 once the 3 s wait has passed.
        Assert.Equal("29/2", Find<Text>("AmmoText").text);
        Play("wait 1");
        Assert.Contains("hidden: MuzzleFlash(Clone)", Printed);
        Player.ammoAssault = 0f;
        Press("reload");
        Press("reload");
        Assert.Equal(1f, Player.ammoAssaultMagazine);
        Play("wait 3");
        Assert.Equal(30f, Player.ammoAssault);
    }

    [Fact]
    public void HuntingRifleAndRevolver()
    {
        BearAt(15f);
        Play("equip HuntingRifle");
        Press("attack");
        // From 100 the hunting rifle deals 50. After the 1.5 s wait, the revolver takes the bear
        // from 50 to 30, which is 20 per shot. The text is empty for the axe.
        Assert.Equal(50f, Bear.currentHealth);
        Assert.Equal("4", Find<Text>("AmmoText").text);
        Play("equip Revolver");
        Play("wait 1.5");
        Press("attack");
        Assert.Equal(30f, Bear.currentHealth);
        Assert.Equal("5", Find<Text>("AmmoText").text);
        Play("equip Axe", "wait 0.02");
        Assert.Equal("", Find<Text>("AmmoText").text);
    }

    [Fact]
    public void Shotgun()
    {
        BearAt(15f);
        Play("equip Shotgun");
        Press("attack");
        // A second shot 1.54 s after the first (the 1.5 s wait plus the 0.04 s of Press) must do
        // no damage, while a third about 0.24 s later must take the remaining 50.
        Assert.Equal(50f, Bear.currentHealth);
        Play("wait 1.5");
        Press("attack");
        Assert.Equal(50f, Bear.currentHealth);
        Play("wait 0.2");
        Press("attack");
        Assert.Equal(0f, Bear.currentHealth);
        Player.ammoShotgun = 0f;
        Press("reload");
        Play("wait 3");
        // The reload is checked in two steps: 3 shells after 3 s, then the text "6/1" after 3 s
        // more.
        Assert.Equal(3f, Player.ammoShotgun);
        Play("wait 3");
        Assert.Equal("6/1", Find<Text>("AmmoText").text);
    }

    [Fact]
    public void IronSpear()
    {
        BearAt(15f);
        // Holding attack for 1.4 s and then releasing throws the spear. The held one hides, its
        // slot object is removed, and spear1 flies free with no parent until it sticks in the bear
        // for 25 damage.
        Play("equip IronSpear", "press attack", "wait 1.4", "release attack", "wait 0.02");
        Assert.False(Active("IronSpear"));
        Assert.Null(Host.Find("SpearSlot1"));
        Transform spear = Host.Find("spear1").transform;
        Assert.Null(spear.parent);
        Play("wait 1");
        Assert.Equal(75f, Bear.currentHealth);
        Assert.Equal(Host.Find("Bear").transform, spear.parent);
        Play("equip IronSpear");
        // Tilt(45f) sends "axis Mouse Y -22.5" for 0.02 s, so the second spear is thrown downward.
        // It must not show at 0.5 s, must show by 1.1 s, and must then rest near the ground.
        Tilt(45f);
        Press("attack");
        Play("wait 0.5");
        Assert.False(Active("spear2"));
        Play("wait 0.6");
        Assert.True(Active("spear2"));
        Play("wait 0.5");
        Vector3 stop = Host.Find("spear2").transform.position;
        Play("wait 0.5");
        // Equal positions half a second apart show that spear2 has stopped moving.
        Assert.Equal(stop, Host.Find("spear2").transform.position);
        Assert.True(stop.y < 0.2f);
        // After the bear dies, spear1, still its child, must end up between 0 and 0.2 in height.
        Bear.TakeDamage(100f);
        Play("wait 2");
        Assert.InRange(spear.position.y, 0f, 0.2f);
    }

    [Fact]
    public void BearPatrolAndAggro()
    {
        Bear bear = Find<Bear>("Bear");
        // The bear must stand still at 4 s and stay put for another 1.5 s, then move again within
        // the next 1 s, so it resumes between 5.5 and 6.5 s.
        Play("wait 4");
        Assert.Equal(0f, bear.speed);
        Vector3 point = Host.Find("Bear").transform.position;
        Play("wait 1.5");
        Assert.Equal(point, Host.Find("Bear").transform.position);
        Play("wait 1");
        Assert.NotEqual(point, Host.Find("Bear").transform.position);
        Assert.Equal(myEnum.Idle, bear.bearEnum);
        // With Survival.fall set, the player 20 units behind the bear and 1 unit up must not draw
        // it; clearing the flag must switch the bear to Attack within 0.1 s. It then holds its
        // place for 6 s before it runs at speed 5.
        Host.Find("Player").transform.position = Host.Find("Bear").transform.position + new Vector3(0f, 1f, -20f);
        Survival.fall = true;
        Play("wait 0.1");
        Assert.Equal(myEnum.Idle, bear.bearEnum);
        Survival.fall = false;
        Play("wait 0.1");
        Assert.Equal(myEnum.Attack, bear.bearEnum);
        Assert.Contains("sound: bearRoar", Printed);
        point = Host.Find("Bear").transform.position;
        Play("wait 6");
        Assert.Equal(point, Host.Find("Bear").transform.position);
        Play("wait 0.5");
        Assert.Equal(5f, bear.speed);
    }

    [Fact]
    public void BearDuel()
    {
        Play("wait 0.1");
        // At 3 units the duel must start within 0.1 s, swapping to the damage camera and turning
        // the player's controller off.
        BearAt(3f);
        Play("wait 0.1");
        Assert.True(Active("DamageCamera") && !Active("MainCamera") && !Player.enabled);
        // The answer always gives null, so no arrow is answered; Duel stops when TabMenu shows or
        // after 4000 frames of 0.02 s, which is 80 s.
        Duel(arrow => null);
        Assert.Equal(-10f, Survival.hunger);
        Assert.Equal(0f, Find<VignetteAndChromaticAberration>("MainCamera").blur);
        Assert.Equal(100f, Bear.currentHealth);
        Assert.Equal(myEnum.Idle, Find<Bear>("Bear").bearEnum);
        Assert.True(Active("MainCamera") && Player.enabled && Active("HealthSlider"));
        // The health slider must hide again within 12.1 s after the duel.
        Play("wait 12.1");
        Assert.False(Active("HealthSlider"));
    }

    [Fact]
    public void BearDeath()
    {
        // Two hunting rifle shots of 50, 1.5 s apart, take the bear from 100 to 0.
        BearAt(15f);
        Play("equip HuntingRifle");
        Press("attack");
        Play("wait 1.5");
        Press("attack");
        Assert.True(Bear.dead && Active("EndGamePanel"));
        Assert.Equal(0f, Find<Bear>("Bear").speed);
        Play("wait 6");
        Assert.False(Active("EndGamePanel"));
    }

    [Fact]
    public void SleepingBag()
    {
        // Checks the build menu first, then places, uses and takes back the sleeping bag, and ends
        // by cancelling a new preview.
        Press("build");
        Assert.True(Active("InteractPanel"));
        Play("click BuildSystem CLOSE_INTERACT_PANEL");
        Assert.False(Active("InteractPanel"));
        Assert.Equal("4 hours", Find<Text>("SleepHoursText").text);
        Place("BuildSystem", "SPAWN_BED_BTN");
        Assert.False(Active("InteractPanel"));
        Assert.True(Active("SleepingBag(Clone)"));
        Assert.Contains("sound: camp", Printed);
        Play("click BuildSystem SLEEP_BTN", "wait 3.1");
        // The sleep button followed by 3.1 s must leave these exact needs; coldness gets a range
        // because it changes continuously.
        Assert.Equal((90f, 38f, 34f), (Survival.sleep, Survival.hunger, Survival.thirst));
        Assert.InRange(Survival.coldness, 61f, 62f);
        Play("click BuildSystem TAKE_BED_BTN", "wait 0.02");
        Assert.Null(Host.Find("SleepingBag(Clone)"));
        // Mouse button 3 must cancel a fresh preview. Object.Instantiate appends "(Clone)" to the
        // source's name, so the doubled suffix shows that the preview was cloned from an object
        // already named BedPreview(Clone).
        Play("click BuildSystem SPAWN_BED_BTN", "wait 0.02", "down 3", "wait 0.02", "up 3", "wait 0.02");
        Assert.Contains("hidden: BedPreview(Clone)(Clone)", Printed);
    }

    [Fact]
    public void Campfire()
    {
        // WalkToCampfire places the fire, walks 1 s toward it and tilts the view 60 degrees down,
        // so the take button reaches the fire.
        WalkToCampfire();
        Press("take");
        Assert.True(Active("CampfirePanel"));
        Play("click BuildSystemCampFire CLOSE_CAMPFIRE_MENU_BTN");
        Assert.False(Active("CampfirePanel"));
        Play("click BuildSystemCampFire UP_FIRE_BTN", "wait 1");
        Assert.True(Active("Flame") && Fire.GetComponent<AudioSource>().enabled);
        // After one stoking and a 1 s wait, fireTime must sit between 59.5 and 59.7, and the fire
        // text, parsed as a number, must agree with it.
        Assert.InRange(Fire.fireTime, 59.5f, 59.7f);
        Assert.Equal("2", Find<Text>("WoodText").text);
        Assert.InRange(float.Parse(Find<Text>("FireText").text), 59.5f, 59.7f);
        // Setting fireTime to 0.01 lets the flame burn out within the next 0.1 s, after which
        // tempature must read 0.1; it must keep that value after the campfire is taken away.
        Fire.fireTime = 0.01f;
        Play("wait 0.1");
        Assert.False(Active("Flame"));
        Assert.Equal(0.1f, Survival.tempature);
        Play("click BuildSystemCampFire UP_FIRE_BTN", "wait 0.1", "click BuildSystemCampFire TAKE_CAMPFIRE_BTN", "wait 0.02");
        Assert.Null(Host.Find("Campfire"));
        Assert.Equal(0.1f, Survival.tempature);
    }

    [Fact]
    public void TimeByTheFire()
    {
        Place("BuildSystemCampFire", "SPAWN_CAMPFIRE_BTN");
        // Two stokings followed by spending time for 3.1 s must leave these needs and 18 to 19 of
        // fire time.
        Play("click BuildSystemCampFire UP_FIRE_BTN", "click BuildSystemCampFire UP_FIRE_BTN", "click BuildSystemCampFire SPEND_TIME_BTN", "wait 3.1");
        Assert.Equal((48.6f, 48.4f, 48.8f), (Survival.sleep, Survival.hunger, Survival.thirst));
        Assert.InRange(Survival.coldness, 69f, 70f);
        Assert.InRange(Fire.fireTime, 18f, 19f);
        // Spending time a second time must print this exact text while DeadPanel stays hidden.
        Play("click BuildSystemCampFire ForSleepSpendTime", "wait 3.1");
        Assert.Contains("ÖLDÜN", Printed);
        Assert.False(Active("DeadPanel"));
    }

    [Fact]
    public void HeatZone()
    {
        WalkToCampfire();
        Play("click BuildSystemCampFire UP_FIRE_BTN", "wait 0.1");
        // Next to a lit fire tempature is 0, coldness rises only 0.09 to 0.11 over 10 s, and
        // backing away for 1 s makes tempature 0.1.
        Assert.Equal(0f, Survival.tempature);
        float coldness = Survival.coldness;
        Play("wait 10");
        Assert.InRange(Survival.coldness - coldness, 0.09f, 0.11f);
        Play("axis Vertical -1", "wait 1");
        Assert.Equal(0.1f, Survival.tempature);
    }

    [Fact]
    public void Items()
    {
        GameObject apple = Host.Find("Apple");
        // The copy sits at (2.2, 0.25, 3), in front of the player, who stands at (3, 1, 1.5) and
        // looks 50 degrees down.
        Object.Instantiate(apple, new Vector3(2.2f, 0.25f, 3f), Quaternion.identity);
        Host.Find("Player").transform.position = new Vector3(3f, 1f, 1.5f);
        Tilt(50f);
        Press("take");
        Assert.Contains("Hands animator: take", Printed);
        Play("wait 0.6");
        Assert.Equal((70f, 55f, 100f), (Survival.hunger, Survival.thirst, Survival.stamina));
        Assert.Contains("sound: eat", Printed);
        // apple == null goes through the engine's overloaded ==, which is true once the object the
        // test holds has been removed, even though the reference itself is not null.
        Assert.True(apple == null && Active("Apple"));
    }

    [Fact]
    public void Cold()
    {
        // With nothing built, the 0.02-wide window pins the exact coldness after ten seconds,
        // unlike the loose ranges used near the fire.
        Play("wait 10");
        Assert.InRange(Survival.coldness, 48.99f, 49.01f);
    }
}
