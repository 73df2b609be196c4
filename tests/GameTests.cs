/*
 * xUnit tests that build small scenes, advance game time through Engine.Frame, and check health,
 * saved PlayerPrefs counters and printed output. Helpers build animals with a common ability set
 * and attackers with their own trigger and enemy bar. They also build predators whose aggressive
 * trigger is the attack trigger, and children tied to a parent and a mother. Triggers are driven
 * by sending OnTriggerEnter or OnTriggerExit messages, not by physics.
 */
using System.IO;
using System.Linq;
using Heyzap;
using LANRIDOR;
using UnityEngine;
using Xunit;

public class GameTests
{
    private StringWriter output = new StringWriter();

    /// <summary>
    /// Reset clears objects and PlayerPrefs, but Time.time, AudioListener.volume and the Heyzap ad
    /// state carry over between tests.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        System.Console.SetOut(output);
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("Flurry").AddComponent<LANRIDORFlurry>();
    }

    /// <summary>
    /// Runs frames until the given seconds are covered; the half-frame margin absorbs float drift.
    /// For example, Play(0.3f) runs 3 frames (t = 0.1, 0.2, 0.3) and Play(1, 1) runs one 1-second
    /// frame.
    /// </summary>
    private static void Play(float seconds, float frame = 0.1f)
    {
        for (var t = frame; t < seconds + frame / 2; t += frame)
            Engine.Frame(frame);
    }

    private static int Prefs(string key) => PlayerPrefs.GetInt(key);

    private static float Hp(GameObject g) => g.GetComponent<Health>().Value;

    private static GameObject At(string name, float x)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, 0);
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// Animal and, when asked for, Player are added before Health and the abilities, because
    /// Ability.Awake reads both only once.
    /// </summary>
    private static GameObject Animal(string name, int side, float x, bool player = false, float health = 100)
    {
        var g = At(name, x);
        g.AddComponent<Animal>().side = side;
        g.GetComponent<Animal>().animator = g.AddComponent<Animator>();
        if (player)
            g.AddComponent<Player>();
        g.AddComponent<Health>().maxValue = health;
        g.AddComponent<MoveAbility>();
        g.AddComponent<PathFindAbility>();
        g.AddComponent<PeacefulAbility>();
        g.AddComponent<AllyAbility>();
        return g;
    }

    private static AttackAbility Attacker(GameObject g)
    {
        var attack = g.AddComponent<AttackAbility>();
        attack.trigger = new GameObject("Trigger").AddComponent<PlayerTriggerCollider>();
        attack.enemyHealthBar = new GameObject("Bar").AddComponent<StatBar>();
        return attack;
    }

    private static AgressiveAbility Predator(string name, float x)
    {
        var attack = Attacker(Animal(name, 1, x));
        var agressive = attack.gameObject.AddComponent<AgressiveAbility>();
        agressive.triggerCollider = attack.trigger;
        return agressive;
    }

    /// <summary>
    /// Sends one message per object, with that object's Collider, to every component on the
    /// trigger's object.
    /// </summary>
    private static void Send(string message, PlayerTriggerCollider trigger, params GameObject[] objects)
    {
        foreach (var g in objects)
            trigger.gameObject.SendMessage(message, g.GetComponent<Collider>());
    }

    [Fact]
    public void PredatorChasesAttacksStandingStillAndGivesUp()
    {
        // The player starts 25 units from the wolf with 20 health; the rock is an Animal without
        // Health.
        var player = Animal("Player", 0, 25, true, 20);
        var rock = At("Rock", 0).AddComponent<Animal>().gameObject;
        var wolf = Predator("Wolf", 0);
        var path = wolf.GetAbility<PathFindAbility>();
        Play(1, 1);
        Assert.False(wolf.activated);
        // At 15 units the wolf is expected to switch on: peaceful off, target set to the player,
        // and forward.x 1 because the player lies straight along +x.
        player.transform.position = new Vector3(15, 0, 0);
        Play(1, 1);
        Assert.False(wolf.GetAbility<PeacefulAbility>().enabled);
        Assert.Same(player.transform, path.target);
        Assert.Equal(1, wolf.transform.forward.x);
        Send("OnTriggerEnter", wolf.triggerCollider, player, rock);
        Play(1, 1);
        // Player health is expected to fall from 20 to 10 after one second, and to 0 after two
        // more.
        Assert.Equal(10, Hp(player));
        Play(2, 1);
        Assert.Equal(0, Hp(player));
        // 3 units is one second at speed 3, so the wolf is expected to move for a single frame and
        // then stand while attacking.
        Assert.Equal(3, wolf.transform.position.x);
        Assert.Empty(wolf.triggerCollider.collidedObjects);
        Assert.Contains("There is no Health on Rock", output.ToString());
        // At 40 units the wolf is expected to give up: peaceful on again, target back to its own
        // transform, and no item checkers left.
        player.transform.position = new Vector3(40, 0, 0);
        Play(1, 1);
        Assert.True(wolf.GetAbility<PeacefulAbility>().enabled);
        Assert.Same(wolf.transform, path.target);
        Assert.Empty(wolf.triggerCollider.itemCheckers);
        Send("OnTriggerExit", wolf.triggerCollider, rock);
        // With the rock gone and the player back at 15, movement is expected to be enabled again,
        // and the player's death pays no money.
        player.transform.position = new Vector3(15, 0, 0);
        Play(1, 1);
        Assert.True(wolf.GetAbility<MoveAbility>().enabled);
        Assert.Equal(0, Prefs("money"));
    }

    [Fact]
    public void PlayerKillsPayByKindAndTheEnemyBarShowsForThreeSeconds()
    {
        var player = Animal("Player", 0, 0, true);
        var endurance = player.AddComponent<Endurance>();
        player.GetComponent<PathFindAbility>().target = At("Goal", 10).transform;
        var attack = Attacker(player);
        attack.perLevelDamage = new float[] { 10, 20, 90 };
        attack.level = 2;
        attack.UpdateLevel();
        var deer = Animal("Deer", 2, 0, health: 120);
        var wolf = Predator("Wolf", 50).gameObject;
        var boss = Predator("Boss", 50).gameObject;
        boss.AddComponent<BossAbility>();
        Play(0.1f);
        // The attacker's own object is sent in along with the deer.
        Send("OnTriggerEnter", attack.trigger, player, deer);
        attack.Act();
        // 0.25 matches 90 damage on the deer: (120 − 90) / 120.
        Assert.Equal(0.25f, attack.enemyHealthBar.fillAmount);
        int[] Paid() => new[] { "money", "MissionKillPeacefulAnimal", "MissionKillPredator", "MissionKillBoss" }.Select(Prefs).ToArray();
        Assert.Equal(new[] { 0, 0, 0, 0 }, Paid());
        var x = player.transform.position.x;
        Play(0.2f);
        attack.Act();
        // The second hit kills the deer: 25 money and one peaceful kill. Endurance is expected at
        // 90 after the two attacks.
        Assert.Equal(new[] { 25, 1, 0, 0 }, Paid());
        Assert.Equal(90, endurance.Value);
        Play(0.3f);
        // No movement in 0.3 s although the goal is at x 10, so the attacker is expected to stand
        // while fighting.
        Assert.Equal(x, player.transform.position.x);
        attack.damage = 100;
        Send("OnTriggerEnter", attack.trigger, wolf);
        attack.Act();
        // A predator pays 50. A boss pays 100 and counts as both a predator kill and a boss kill.
        Assert.Equal(new[] { 75, 1, 1, 0 }, Paid());
        Send("OnTriggerEnter", attack.trigger, boss);
        attack.Act();
        Assert.Equal(new[] { 175, 1, 2, 1 }, Paid());
        // The enemy bar is expected to stay up for 2.9 s after the last hit and to be gone 0.2 s
        // later, with the player moving again.
        Play(2.9f);
        Assert.True(attack.enemyHealthBar.gameObject.activeSelf);
        Assert.True(player.transform.position.x > x);
        Play(0.2f);
        Assert.False(attack.enemyHealthBar.gameObject.activeSelf);
    }

    private static ChildAbility Child(MakeChildAbility parent, GameObject mother)
    {
        var child = Animal("Child", 0, 0).AddComponent<ChildAbility>();
        child.home = At("Home", 10).transform;
        child.parentFemale = mother?.GetComponent<Animal>();
        child.parent = parent;
        return child;
    }

    private static MakeChildAbility Parent(int count)
    {
        var parent = Animal("Player", 0, 20, true).AddComponent<MakeChildAbility>();
        parent.childsCount = count;
        parent.childsTimerBar = parent.gameObject.AddComponent<StatBar>();
        return parent;
    }

    [Fact]
    public void ChildWandersNearHomeAtQuarterSpeedWhileItsMotherComes()
    {
        var parent = Parent(1);
        var mother = Animal("Mother", 0, -5);
        var child = Child(parent, mother);
        // After 2 s, the peaceful and ally abilities of both child and mother are expected off,
        // and the mother moving toward the child.
        Play(2);
        Assert.All(new Behaviour[] { child.GetAbility<PeacefulAbility>(), child.GetAbility<AllyAbility>(), mother.GetComponent<PeacefulAbility>(), mother.GetComponent<AllyAbility>() }, a => Assert.False(a.enabled));
        Assert.True(mother.transform.position.x > -5);
        Assert.InRange(child.GetAbility<PathFindAbility>().target.position.x, 9.5f, 10.5f);
        // About 1.5 units: speed 3 at a quarter multiplier for 2 s.
        Assert.InRange(child.transform.position.magnitude, 1.4f, 1.6f);
        Play(43);
        // 45 s in total; the child timer bar is expected half full.
        Assert.Equal(0.5f, parent.childsTimerBar.fillAmount, 2);
    }

    [Fact]
    public void GrownUpChildOutlivesTheClockWhileOthersDieAndTheCountIsSaved()
    {
        var parent = Parent(1);
        var mother = Animal("Mother", 0, -5);
        var grown = Child(parent, mother);
        var other = Parent(2);
        // Only the first parent's child has a mother.
        var first = Child(other, null);
        var second = Child(other, null);
        new GameObject("Prefabs").AddComponent<GamePrefabs>().childGrowUpParticles = new GameObject("Particles");
        Play(1);
        // Growing up is expected to restore full speed, set a 1.75 height scale and re-enable the
        // ally and peaceful abilities. The mother is expected to survive until the next frame.
        grown.GrowUp();
        var target = grown.GetAbility<PathFindAbility>().target.position;
        Assert.Equal(1, grown.GetAbility<MoveAbility>().speedMultiplyer);
        Assert.Equal(1.75f, grown.transform.localScale.y);
        Assert.True(grown.GetAbility<AllyAbility>().enabled && grown.GetAbility<PeacefulAbility>().enabled && mother);
        Play(0.1f);
        Assert.False(mother);
        // At 89 s the other parent's children are expected alive; by 90.5 s they are expected
        // gone, with a saved childsCount of 0.
        Play(88);
        Assert.True(first.gameObject.activeSelf);
        Play(1.5f);
        Assert.False(first || second);
        Assert.Equal(0, Prefs("childsCount"));
        Assert.Equal(target, grown.GetAbility<PathFindAbility>().target.position);
        Assert.True(grown.gameObject.activeSelf);
        // This parent read no saved value in its Start, so it keeps 1.
        Assert.Equal(1, parent.childsCount);
        var next = Parent(5);
        Play(0.1f);
        // Start replaced 5 with the saved 0.
        Assert.Equal(0, next.childsCount);
    }

    private static GBNHZbtnReward Click(int type)
    {
        var button = new GameObject("Reward").AddComponent<GBNHZbtnReward>();
        button.loading = new GameObject("Loading");
        button.rewardType = type;
        button.OnClick();
        return button;
    }

    [Fact]
    public void YouTubeButtonOpensTheChannelAndLogsWhereItWasTapped()
    {
        var button = new GameObject("YouTube").AddComponent<ButtonYouTube>();
        button.isMenu = true;
        button.OpenUrlYouTube();
        button.isMenu = false;
        button.OpenUrlYouTube();
        Object.Destroy(Object.FindObjectOfType<LANRIDORFlurry>().gameObject);
        Play(0.1f);
        button.OpenUrlYouTube();
        var url = "OpenURL https://video.example/channel/sample-channel?sub_confirmation=1\n";
        Assert.Equal(url + "Flurry event: Tap YouTube MM\n" + url + "Flurry event: Tap YouTube PW\n" + url, output.ToString());
    }

    [Fact]
    public void RewardedVideoShowsAfterOneAndAHalfSecondsAndPays()
    {
        var button = Click(0);
        var reward = Object.FindObjectOfType<GBNHZshowReward>();
        Assert.True(button.loading.activeSelf);
        var shown = 0;
        button.onShow.AddListener(() => shown++);
        Play(1.4f);
        Assert.Equal(0, Prefs("money"));
        Play(0.2f);
        Assert.Equal(ValueKeeper.baseReward, Prefs("money"));
        Assert.Equal("Flurry event: Gold Earned Shop\n", output.ToString());
        Assert.False(button.loading.activeSelf || reward);
        Assert.Equal(1, shown);
    }

    [Fact]
    public void ResurrectionOtherTypesPausedGameAndNoAd()
    {
        var player = Animal("Player", 0, 0, true);
        Play(0.1f);
        player.GetComponent<Health>().ApplyDamage(100, false, "", false);
        // With timeScale 0, frames add nothing to Time.time and only unscaledDeltaTime carries 0.1
        // s. Even so, resurrection is expected within 1.6 s, with the pause and the volume left as
        // they were.
        Time.timeScale = 0;
        Click(1);
        Play(1.6f);
        Assert.Equal(100, Hp(player));
        Assert.True(player.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Time.timeScale = 1;
        Click(2);
        var none = Click(0);
        Play(0.1f);
        // Show with no listener uses up any fetched ad without firing show or hide.
        HZIncentivizedAd.SetDisplayListener(null);
        HZIncentivizedAd.Show();
        Play(3.3f);
        // The last type 0 click is expected to give up between 3.4 s and 3.6 s after the click,
        // paying nothing and logging no event.
        Assert.True(none.loading.activeSelf);
        Play(0.2f);
        Assert.False(none.loading.activeSelf);
        Assert.Null(Object.FindObjectOfType<GBNHZshowReward>());
        Assert.Equal(0, Prefs("money"));
        Assert.Equal("Flurry event: Reward Use Ressurection Earned\n", output.ToString());
    }

    [Fact]
    public void MenuButtonsShowOnlyWhileAMenuIsOpen()
    {
        var showHide = new GameObject("ShowHide").AddComponent<ShowHide>();
        var menu = new GameObject("Menu");
        // A null entry sits among the menus. The buttons and the policy button are expected to
        // follow the open menu on every frame.
        showHide.menu = new[] { null, menu };
        showHide.btns = new[] { new GameObject("Play"), new GameObject("Shop") };
        showHide.policyBtn = new GameObject("Policy");
        foreach (var open in new[] { true, false, true })
        {
            menu.SetActive(open);
            Play(0.1f);
            Assert.All(showHide.btns.Append(showHide.policyBtn), b => Assert.Equal(open, b.activeSelf));
        }
    }
}
