/*
 * Drives the game through scripted input and checks that actions are refused or capped when a
 * requirement is missing: ammo, a magazine, stamina, reach, wood, enough fire, free ground. Each
 * fact sets player, survival or bear fields directly and plays command strings through helpers
 * from GameTest. It then asserts the resulting health, ammo, position, hunger, sleep or fire
 * values.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void GunsNeedAmmoAndShareOneLock()
    {
        BearAt(15f);
        Player.ammoRifle = 0f;
        Play("equip HuntingRifle");
        Press("attack");
        // The rifle has zero ammo, so the attack must leave the bear at full health.
        Assert.Equal(100f, Bear.currentHealth);
        Player.ammoRifle = 1f;
        Press("attack");
        Play("equip Shotgun");
        Press("attack");
        Assert.Equal(50f, Bear.currentHealth);
        // Two presses 0.02 s apart, split by a release, are expected to spend a single assault
        // round.
        Play("equip AssaultRifle", "press attack", "wait 0.02", "release attack", "wait 0.02", "press attack", "wait 0.02");
        Assert.Equal(29f, Player.ammoAssault);
    }

    [Fact]
    public void ReloadNeedsAMagazineAndAnEmptyGun()
    {
        Play("equip AssaultRifle");
        Press("reload");
        Player.ammoAssault = 0f;
        Player.ammoAssaultMagazine = 0f;
        Press("reload");
        Play("equip Shotgun");
        Press("reload");
        Play("wait 3");
        // The assault rifle stays at zero rounds because the magazine is empty. After the 3 s wait
        // the shotgun shows 6 rounds with 2 left in its magazine.
        Assert.Equal((0f, 0f, 6f, 2f), (Player.ammoAssault, Player.ammoAssaultMagazine, Player.ammoShotgun, Player.ammoShotgunMagazine));
    }

    [Fact]
    public void JumpAndSprintNeedStamina()
    {
        Survival.stamina = 10f;
        Press("Jump");
        Play("wait 0.1");
        // Stamina 10 is not enough to jump, so the player stays at a height of 1.
        Assert.Equal(1f, Host.Find("Player").transform.position.y);
        Survival.stamina = 1f;
        Play("press sprint", "axis Vertical 1", "wait 1");
        // With stamina 1, one second of forward input must cover 4 to 5.1 units, and the run
        // animation flag must stay off.
        Assert.InRange(Host.Find("Player").transform.position.z, 4f, 5.1f);
        Assert.False(Find<Animator>("Hands").GetBool("run"));
    }

    [Fact]
    public void NoPickupOutOfReachOrLookingElsewhere()
    {
        // The first take is tried from too far away, the second while looking up, so the apple
        // stays and hunger stays 50.
        Host.Find("Player").transform.position = new Vector3(3f, 1f, 1.5f);
        Tilt(80f);
        Press("take");
        Host.Find("Player").transform.position = new Vector3(3f, 1f, 0f);
        Tilt(-53f);
        Press("take");
        Play("wait 1");
        Assert.Equal(50f, Survival.hunger);
        Assert.True(Active("Apple"));
    }

    [Fact]
    public void NoFireWithoutWood()
    {
        Place("BuildSystemCampFire", "SPAWN_CAMPFIRE_BTN");
        Find<BuildSystemCampFire>("BuildSystemCampFire").woodCount = 0f;
        Play("click BuildSystemCampFire UP_FIRE_BTN", "wait 0.1");
        Assert.Equal(0f, Fire.fireTime);
        Assert.False(Active("Flame"));
    }

    [Fact]
    public void TooLittleFireForTheHoursIsDeath()
    {
        Place("BuildSystemCampFire", "SPAWN_CAMPFIRE_BTN");
        Play("click BuildSystemCampFire UP_FIRE_BTN", "slide CampfireHoursSlider 2", "click BuildSystemCampFire SPEND_TIME_BTN", "wait 3.1");
        Assert.True(Active("DeadPanel"));
        Assert.False(Player.enabled);
        // Death by a cold fire leaves sleep unchanged at 50.
        Assert.Equal(50f, Survival.sleep);
    }

    [Fact]
    public void SleepIsCappedAndFireTimeNotBelowZero()
    {
        Place("BuildSystemCampFire", "SPAWN_CAMPFIRE_BTN", 200f);
        Place("BuildSystem", "SPAWN_BED_BTN");
        Play("click BuildSystemCampFire UP_FIRE_BTN", "slide SleepHoursSlider 6", "click BuildSystem SLEEP_BTN", "wait 3.1");
        // Six hours of sleep lift sleep only to 100, and fire time stops at 0.
        Assert.Equal(100f, Survival.sleep);
        Assert.Equal(0f, Fire.fireTime);
    }

    [Fact]
    public void DuelScores()
    {
        // The round counter is captured by the third lambda, so it answers correctly on even
        // rounds and gives no answer on odd ones.
        int round = 0;
        Duel(arrow => arrow);
        Assert.Equal((88f, 40f), (Bear.currentHealth, Survival.hunger));
        Host.Find("TabMenu").SetActive(false);
        Play("wait 18");
        Duel(arrow => arrow == "Up" ? "Down" : "Up");
        // Opposite arrows leave the bear at 88 and cut hunger from 40 to -20.
        Assert.Equal((88f, -20f), (Bear.currentHealth, Survival.hunger));
        Host.Find("TabMenu").SetActive(false);
        Play("wait 18");
        Duel(arrow => round++ % 2 == 0 ? arrow : null);
        Assert.Equal((88f, -20f), (Bear.currentHealth, Survival.hunger));
    }

    [Fact]
    public void APreviewOverSomethingIsNotPlaced()
    {
        Tilt(80f);
        Play("click BuildSystem SPAWN_BED_BTN", "wait 0.1", "down 0", "wait 0.1", "down 1", "wait 0.02", "up 1", "up 0", "wait 0.02");
        Assert.Null(Host.Find("SleepingBag(Clone)"));
        // Looking 80 degrees down, the bed preview stays active and no sleeping bag is placed.
        Assert.True(Active("BedPreview(Clone)"));
    }

    [Fact]
    public void SprintingDuringTheGunLockKeepsTheLock()
    {
        Play("equip HuntingRifle", "axis Vertical 1", "wait 0.2");
        Press("attack");
        Play("press sprint", "wait 0.5", "release sprint", "wait 1.5");
        Press("attack");
        Assert.Equal(3f, Player.ammoRifle);
    }
}
