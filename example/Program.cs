// Plays a scene as Unity and a player would, printing what happens.
using System;
using LANRIDOR;
using UnityEngine;

// Each GameObject constructor adds itself to Engine.objects, so objects made here are found by
// FindObjectsOfType and played by Engine.Frame.
GameObject Make(string name, float x = 0, float z = 0)
{
    var g = new GameObject(name);
    g.transform.position = new Vector3(x, 0, z);
    return g;
}

GameObject Animal(string name, int side, float x, float z = 0)
{
    var g = Make(name, x, z);
    // Animal goes on first: each Ability reads GetComponent<Animal>() in Awake, which runs inside
    // AddComponent.
    g.AddComponent<Animal>().side = side;
    g.GetComponent<Animal>().animator = g.AddComponent<Animator>();
    // Enter passes this Collider to OnTriggerEnter.
    g.AddComponent<Collider>();
    return g;
}

// Prefixes the game time, five characters wide with one decimal, for example "  2.5s".
void Log(string text) => Console.WriteLine($"{Time.time,5:0.0}s  {text}");

var player = Animal("Player", 0, 0);
// Added before the abilities, since Ability.Awake checks for a Player only once to set
// playerAbility.
player.AddComponent<Player>();
var health = player.AddComponent<Health>();
var endurance = player.AddComponent<Endurance>();
player.AddComponent<MoveAbility>();
player.AddComponent<PathFindAbility>();
var attack = player.AddComponent<AttackAbility>();
attack.trigger = Make("PlayerTrigger").AddComponent<PlayerTriggerCollider>();
attack.enemyHealthBar = Make("EnemyHealthBar").AddComponent<StatBar>();
attack.perLevelDamage = new float[] { 10, 20, 40 };
attack.level = 1;
var makeChild = player.AddComponent<MakeChildAbility>();
// Only a default: MakeChildAbility.AbilityStart replaces it with the saved childsCount when one
// exists.
makeChild.childsCount = 1;
makeChild.childsTimerBar = Make("ChildsTimerBar").AddComponent<StatBar>();

var wolf = Animal("Wolf", 1, 15);
// Setting maxValue here is in time, because Health copies it into Value in Start, on the first
// frame.
wolf.AddComponent<Health>().maxValue = 60;
wolf.AddComponent<MoveAbility>();
wolf.AddComponent<PathFindAbility>();
wolf.AddComponent<PeacefulAbility>();
var wolfAttack = wolf.AddComponent<AttackAbility>();
var agressive = wolf.AddComponent<AgressiveAbility>();
// One trigger serves both the wolf's attack and its aggressive ability.
wolfAttack.trigger = agressive.triggerCollider = Make("WolfTrigger").AddComponent<PlayerTriggerCollider>();

var deer = Animal("Deer", 2, 1);
deer.AddComponent<Health>().maxValue = 30;

var mate = Animal("Mate", 0, -14, 5);
var child = Animal("Child", 0, -10, 5);
child.AddComponent<Health>();
foreach (var g in new[] { mate, child })
{
    g.AddComponent<MoveAbility>();
    g.AddComponent<PathFindAbility>();
    g.AddComponent<PeacefulAbility>();
    g.AddComponent<AllyAbility>();
}
// Awake has already run, but Start waits for the first frame, so these fields are set before it.
var childAbility = child.AddComponent<ChildAbility>();
childAbility.home = Make("Home", -10, 5).transform;
childAbility.parentFemale = mate.GetComponent<Animal>();
childAbility.parent = makeChild;

// Each sets its static Instance during AddComponent, before any frame runs.
Make("GameManager").AddComponent<GameManager>();
Make("Flurry").AddComponent<LANRIDORFlurry>();
Make("GamePrefabs").AddComponent<GamePrefabs>().childGrowUpParticles = Make("ChildGrowUpParticles");
var menu = Make("Menu");
var youTube = Make("YouTubeButton").AddComponent<ButtonYouTube>();
youTube.isMenu = true;
var reward = Make("RewardButton").AddComponent<GBNHZbtnReward>();
reward.loading = Make("Loading");
reward.loading.SetActive(false);
reward.onShow.AddListener(() => Log("reward button: onShow"));
var showHide = Make("ShowHide").AddComponent<ShowHide>();
showHide.menu = new[] { menu };
showHide.btns = new[] { youTube.gameObject, reward.gameObject };
showHide.policyBtn = Make("PolicyButton");

// Imitates a physics trigger: every component on the trigger's object gets OnTriggerEnter with g's
// Collider.
void Enter(PlayerTriggerCollider trigger, GameObject g) => trigger.gameObject.SendMessage("OnTriggerEnter", g.GetComponent<Collider>());
var (state, touching) = ("", false);
// 1000 frames of 0.1 s make 100 s of game time while timeScale stays 1.
for (var frame = 1; frame <= 1000; frame++)
{
    Engine.Frame(0.1f);
    if (frame == 1)
    {
        attack.UpdateLevel();
        Enter(attack.trigger, deer);
        Log($"player damage at level 1: {attack.damage}; the deer is in the player's reach");
    }
    // 2.25 is 1.5 squared, so the wolf has arrived within 1.5 units. Once touching is true, the
    // !touching guard keeps it true.
    if (!touching && (touching = (wolf.transform.position - player.transform.position).sqrMagnitude < 2.25f))
    {
        Log($"the wolf reaches the player at x {wolf.transform.position.x:0.0}");
        Enter(wolfAttack.trigger, player);
        Enter(attack.trigger, wolf);
    }
    // Every 10 frames (1 s). Frames 10 and 20 attack regardless; later ones attack only while
    // touching and both wolf and player are active.
    if (frame % 10 == 0 && (frame <= 20 || touching && wolf.activeSelf && player.activeSelf))
    {
        attack.Act();
        Log($"player attacks: enemy health bar {attack.enemyHealthBar.fillAmount:0.00}, endurance {endurance.Value}");
    }
    if (frame == 120)
        youTube.OpenUrlYouTube();
    // SetActive(frame == 250) hides the menu at frame 200 and shows it at frame 250.
    if (frame == 200 || frame == 250)
        menu.SetActive(frame == 250);
    if (frame == 300)
        reward.OnClick();
    // Printed only when it differs from the last printed status.
    var now = $"wolf chasing {agressive.activated}, player health {health.Value}, money {PlayerPrefs.GetInt("money")}, child alive {child.activeSelf}, "
        + $"childsCount {makeChild.childsCount}, buttons shown {reward.gameObject.activeSelf}, loading {reward.loading.activeSelf}";
    if (now != state)
        Log(state = now);
}
// The keys match those written by Mission.Progress.
foreach (var task in Enum.GetValues<TaskType>())
    Log($"mission {task}: {PlayerPrefs.GetInt("Mission" + task)}");
Log($"saved childsCount: {PlayerPrefs.GetInt("childsCount")}");
