// Plays Unity's part for one scene: makes the objects and sets their inspector values as a scene
// file would, plays 100 s of frames, sends the trigger messages that physics would send, presses
// the buttons a player would, and prints what happens.
using System;
using LANRIDOR;
using UnityEngine;

GameObject Make(string name, float x = 0, float z = 0)
{
    var g = new GameObject(name);
    g.transform.position = new Vector3(x, 0, z);
    return g;
}

Animal MakeAnimal(string name, int side, float x, float z = 0)
{
    var animal = Make(name, x, z).AddComponent<Animal>();
    animal.side = side;
    animal.animator = animal.gameObject.AddComponent<Animator>();
    return animal;
}

void Log(string text) => Console.WriteLine($"{Time.time,5:0.0}s  {text}");

var player = MakeAnimal("Player", 0, 0).gameObject;
player.AddComponent<Player>();
var playerCollider = player.AddComponent<Collider>();
var playerHealth = player.AddComponent<Health>();
var endurance = player.AddComponent<Endurance>();
player.AddComponent<MoveAbility>();
player.AddComponent<PathFindAbility>();
var attack = player.AddComponent<AttackAbility>();
attack.trigger = Make("PlayerTrigger").AddComponent<PlayerTriggerCollider>();
attack.enemyHealthBar = Make("EnemyHealthBar").AddComponent<StatBar>();
attack.perLevelDamage = new float[] { 10, 20, 40 };
attack.level = 1;
var makeChild = player.AddComponent<MakeChildAbility>();
makeChild.childsCount = 1;
makeChild.childsTimerBar = Make("ChildsTimerBar").AddComponent<StatBar>();

var wolf = MakeAnimal("Wolf", 1, 15).gameObject;
var wolfCollider = wolf.AddComponent<Collider>();
wolf.AddComponent<Health>().maxValue = 60;
wolf.AddComponent<MoveAbility>();
wolf.AddComponent<PathFindAbility>();
var wolfPeaceful = wolf.AddComponent<PeacefulAbility>();
var wolfAttack = wolf.AddComponent<AttackAbility>();
var agressive = wolf.AddComponent<AgressiveAbility>();
wolfAttack.trigger = agressive.triggerCollider = Make("WolfTrigger", 15).AddComponent<PlayerTriggerCollider>();

var deer = MakeAnimal("Deer", 2, 1).gameObject;
var deerCollider = deer.AddComponent<Collider>();
var deerHealth = deer.AddComponent<Health>();
deerHealth.maxValue = 30;

var mate = MakeAnimal("Mate", 0, -14, 5).gameObject;
mate.AddComponent<MoveAbility>();
mate.AddComponent<PathFindAbility>();
mate.AddComponent<PeacefulAbility>();
mate.AddComponent<AllyAbility>();
var childObject = MakeAnimal("Child", 0, -10, 5).gameObject;
childObject.AddComponent<Health>();
childObject.AddComponent<MoveAbility>();
childObject.AddComponent<PathFindAbility>();
childObject.AddComponent<PeacefulAbility>();
childObject.AddComponent<AllyAbility>();
var child = childObject.AddComponent<ChildAbility>();
child.home = Make("Home", -10, 5).transform;
child.parentFemale = mate.GetComponent<Animal>();
child.parent = makeChild;

Make("GameManager").AddComponent<GameManager>();
Make("Flurry").AddComponent<LANRIDORFlurry>();
Make("GamePrefabs").AddComponent<GamePrefabs>().childGrowUpParticles = new GameObject("ChildGrowUpParticles");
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

bool chasing = false, touching = false, childAlive = true;
float health = 100;
int money = 0;
for (var frame = 1; frame <= 1000; frame++)
{
    Engine.Frame(0.1f);
    if (agressive.activated != chasing)
        Log((chasing = agressive.activated) ? $"wolf at {wolf.transform.position} chases the player; peaceful on: {wolfPeaceful.enabled}" : "wolf gives up");
    if (playerHealth.Value != health)
        Log($"wolf hits the player: health {health = playerHealth.Value}");
    if (PlayerPrefs.GetInt("money") != money)
        Log($"money: {money = PlayerPrefs.GetInt("money")}");
    if (childAlive != childObject.activeSelf)
        Log($"the child died (alive: {childAlive = childObject.activeSelf}); childsCount {makeChild.childsCount}, saved {PlayerPrefs.GetInt("childsCount")}");
    if (!touching && (wolf.transform.position - player.transform.position).sqrMagnitude < 2.25f)
    {
        touching = true;
        Log($"wolf at {wolf.transform.position} reaches the player: both triggers entered");
        agressive.triggerCollider.gameObject.SendMessage("OnTriggerEnter", playerCollider);
        attack.trigger.gameObject.SendMessage("OnTriggerEnter", wolfCollider);
    }
    if (frame == 1)
    {
        attack.UpdateLevel();
        Log($"player damage at level 1: {attack.damage}; menu buttons shown: {reward.gameObject.activeSelf}, policy: {showHide.policyBtn.activeSelf}");
        attack.trigger.gameObject.SendMessage("OnTriggerEnter", deerCollider);
        Log("the deer is in the player's reach");
    }
    if (frame % 10 == 0 && (frame <= 20 || touching && wolf.activeSelf && playerHealth.Value > 0))
    {
        attack.Act();
        Log($"player attacks: deer {deerHealth.Value}, wolf {wolf.GetComponent<Health>().Value}, enemy bar {attack.enemyHealthBar.fillAmount:0.00}, endurance {endurance.Value}");
    }
    if (frame == 100)
        Log($"child at {childObject.transform.position} near home, speed x{childObject.GetComponent<MoveAbility>().speedMultiplyer}; mate at {mate.transform.position}");
    if (frame == 120)
        youTube.OpenUrlYouTube();
    if (frame == 150)
        Log($"enemy bar shown 3 s after the last hit: {attack.enemyHealthBar.gameObject.activeSelf}");
    if (frame == 200)
        menu.SetActive(false);
    if (frame == 201 || frame == 301)
        Log($"menu open: {menu.activeSelf}; buttons shown: {reward.gameObject.activeSelf}, policy: {showHide.policyBtn.activeSelf}");
    if (frame == 300)
    {
        menu.SetActive(true);
        reward.OnClick();
        Log($"reward button pressed: loading shown {reward.loading.activeSelf}");
    }
    if (frame == 320)
        Log($"after the ad: loading shown {reward.loading.activeSelf}, timeScale {Time.timeScale}, volume {AudioListener.volume}, reward object left: {UnityEngine.Object.FindObjectOfType<GBNHZshowReward>() != null}");
    if (frame == 450)
        Log($"child timer bar: {makeChild.childsTimerBar.fillAmount:0.00}");
}
foreach (var task in new[] { TaskType.KillPeacefulAnimal, TaskType.KillPredator, TaskType.KillBoss })
    Log($"mission {task}: {PlayerPrefs.GetInt("Mission" + task)}");
