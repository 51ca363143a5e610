/*
 * Tests the project's own classes directly on the engine host, without menus. It covers power-up
 * counts, the confirmation frame's buttons, non-consumable flags and the reach of the Attack
 * component. PlayerPrefs.Reload shows which values persist. EngineHost.Step and RunFor advance
 * frames so that deferred destruction and timed attacks complete.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the project's own added classes carry: power-up counts, notification frames, non-consumables, the punch.</summary>
public class OwnClassesTests : EngineTest
{
    [Fact]
    public void APowerUpsOwnedCountPersistsAndUsingOneLowersIt()
    {
        PowerUpProduct magnet = new PowerUpProduct { name = "Coin Magnet" };
        int reported = -1;
        magnet.OnNumOwnedChange += count => reported = count;
        magnet.AddPowerUp(2);
        // A new instance with the same name reads 2 after the reload, so the count is stored by
        // name.
        PlayerPrefs.Reload();
        Assert.Equal(2, new PowerUpProduct { name = "Coin Magnet" }.GetNumOwned());
        magnet.ConsumePowerUp(1);
        Assert.Equal(1, magnet.GetNumOwned());
        // The event reports the new count after the change, 2 - 1 = 1.
        Assert.Equal(1, reported);
    }

    [Fact]
    public void AConfirmationsButtonsRunOnlyTheirOwnActionAndCloseTheFrame()
    {
        using (EngineHost.Assets())
            Notifications.RegisterResources();
        int confirmed = 0, dismissed = 0;
        // Round 0 presses Confirm and round 1 presses Dismiss; each counter ends at 1, so each
        // button ran only its own action.
        for (int round = 0; round < 2; round++)
        {
            NotificationManager.Instance.ShowNotificationConfirmation("Sure?", "No", () => dismissed++, Color.red, "Yes", () => confirmed++, Color.green);
            GameObject frame = ((NotificationConfirmationFrame)Object.FindObjectOfType(typeof(NotificationConfirmationFrame))).gameObject;
            Assert.Equal("Sure?", frame.transform.Find("Message").GetComponent<UILabel>().text);
            frame.transform.Find(round == 0 ? "Confirm" : "Dismiss").SendMessage("OnClick");
            EngineHost.Step();
            // Unity's == reports a destroyed object as null, which Assert.Null would not see.
            Assert.True(frame == null);
        }
        Assert.Equal(1, confirmed);
        Assert.Equal(1, dismissed);
    }

    [Fact]
    public void ANonConsumableStaysPurchasedUntilItIsCancelled()
    {
        Assert.False(NonConsumablePurchaseManager.GetPurchased("aa_removeads"));
        NonConsumablePurchaseManager.Purchase("aa_removeads");
        PlayerPrefs.Reload();
        Assert.True(NonConsumablePurchaseManager.GetPurchased("aa_removeads"));
        NonConsumablePurchaseManager.CancelPurchase("aa_removeads");
        Assert.False(NonConsumablePurchaseManager.GetPurchased("aa_removeads"));
    }

    [Fact]
    public void APunchHurtsTheAttackableEnemyItReachesAndNotOneOutOfReach()
    {
        Transform attacker = new GameObject("Jack").transform;
        // Both enemies sit on the x axis, at distances 1 and 4 from the attacker at the origin.
        RiverEnemyAttackable near = Enemy("Near", 1f), far = Enemy("Far", 4f);
        bool nearDied = false, farDied = false;
        near.AddDeathDelegate(() => nearDied = true);
        far.AddDeathDelegate(() => farDied = true);
        Attack attack = new GameObject("Attack").AddComponent<Attack>();
        attack.SetAttackerTransform(attacker);
        bool done = false;
        attack.SetAttackDoneCallback(() => done = true);

        Assert.True(attack.AttackStart());
        // A second start is refused while the first attack is running.
        Assert.False(attack.AttackStart());
        // Runs past the start-up and attack times, plus 0.1 s of slack.
        EngineHost.RunFor(attack.StartUpTime + attack.AttackTime + 0.1f);
        Assert.True(nearDied);
        // The killed enemy's collider is turned off.
        Assert.False(near.collider.enabled);
        Assert.False(farDied);
        Assert.True(done);
    }

    private static RiverEnemyAttackable Enemy(string name, float x)
    {
        GameObject enemy = new GameObject(name);
        enemy.transform.position = new Vector3(x, 0f, 0f);
        enemy.AddComponent<BoxCollider>();
        return enemy.AddComponent<RiverEnemyAttackable>();
    }
}
