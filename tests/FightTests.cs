/*
 * Exercises the fighting scripts by building fighters with Fighter<T>, feeding Input axes and
 * keys, sending animation-event and trigger messages by SendMessage, and stepping Host time.
 * Results are read from body velocity, animator states, sprite colours, Health and the number of
 * spawned bullets. Bullets are counted by name with Count, which renames what it finds, so a Count
 * call also clears the tally for the next one. Each test runs on its own scene, and Companion
 * calls Host.Clear to start over halfway.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 19 to 26: fists, bat, melee, guns, bullets, armed enemies, the companion and the wheel.</summary>
public class FightTests : SceneTest
{
    static readonly Color Red = new Color(1, 0, 0);
    readonly GameObject bulletPrefab;

    public FightTests()
    {
        // A bare object serves as the bullet prefab; its copies are found and counted by the name
        // Bullet(Clone).
        bulletPrefab = Host.Prefab(new GameObject("Bullet"));
    }

    /// <summary>
    /// Every fighter gets a body, animator, sprite and collider, Health 10 and Speed 1, and is
    /// placed at x on the line y = 0.
    /// </summary>
    static T Fighter<T>(string name, float x = 0) where T : LifeCreature
    {
        var fighter = Make<T>(name, typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(BoxCollider2D));
        fighter.Health = 10;
        fighter.Speed = 1;
        fighter.transform.position = new Vector3(x, 0, 0);
        return fighter;
    }

    static bool Playing(Component c, string state) => c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    static Vector2 Velocity(Component c) => c.GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// Euler(0, 180, 0) has y = sin 90° = 1 and w = cos 90° = 0, so |y| above 0.99 means turned
    /// half round about y; −1 is the same turn, hence the Abs.
    /// </summary>
    static bool FacingLeft(Component c) => Mathf.Abs(c.transform.rotation.y) > 0.99f;

    /// <summary>
    /// Find returns one match at a time, so each match is renamed to counted until none is left.
    /// Counted objects no longer match, which is why Count is sometimes called just to reset the
    /// tally.
    /// </summary>
    static int Count(string name)
    {
        int count = 0;
        for (GameObject go; (go = GameObject.Find(name)) != null; count++) go.name = "counted";
        return count;
    }

    [Fact]
    public void Fists()
    {
        var weapon = new GameObject("Fist");
        var fighter = Fighter<PlayerFighter>("Player 1").Set("Weapon", weapon).Set("HitColor", Red);
        int respawns = 0;
        fighter.OnRespawnEvent.AddListener(() => respawns++);
        // Full left input with Speed 1 is expected to give velocity −1.5 on x, the walk animation
        // and a left-facing turn.
        Input.SetAxis("Horizontal", -1);
        Host.Run(0.04f);
        Assert.Equal(new Vector2(-1.5f, 0), Velocity(fighter));
        Assert.True(Playing(fighter, "Walk"));
        Assert.True(FacingLeft(fighter));
        // Attacking stops the fighter: FirstKick plays and velocity drops to 0 though the axis is
        // still held.
        Press(KeyCode.Mouse0);
        Host.Run(0.04f);
        Assert.True(Playing(fighter, "FirstKick"));
        Assert.Equal(new Vector2(0, 0), Velocity(fighter));

        var spr = fighter.GetComponent<SpriteRenderer>();
        // A hit paints the sprite HitColor, which is white again after 0.12 s; healing 10 from 6
        // stops at 10.
        fighter.ChangeHealth(-4);
        Assert.Equal(Red, spr.color);
        Host.Run(0.12f);
        Assert.Equal(Color.white, spr.color);
        fighter.ChangeHealth(10);
        Assert.Equal(10, fighter.Health);

        // Entering dialog forces Stay; HideWeapon toggles the weapon object on each call.
        fighter.ChangeDialogState(true);
        Host.Frame();
        Assert.True(Playing(fighter, "Stay"));
        fighter.HideWeapon();
        Assert.False(weapon.activeSelf);
        fighter.HideWeapon();
        Assert.True(weapon.activeSelf);

        // At 0 health Life is false and one of two death animations plays; more damage leaves
        // Health at 0, not below.
        fighter.ChangeHealth(-10);
        Assert.False(fighter.Life);
        Assert.True(Playing(fighter, "Death1") || Playing(fighter, "Death2"));
        fighter.ChangeHealth(-5);
        Assert.Equal(0, fighter.Health);
        // RespawnTimer(1) fires OnRespawnEvent only after a full second: none at 0.98 s, one on
        // the next frame.
        fighter.RespawnTimer(1);
        Host.Run(0.98f);
        Assert.Equal(0, respawns);
        Host.Frame();
        Assert.Equal(1, respawns);
    }

    [Fact]
    public void Bat()
    {
        var bat = Fighter<PlayerWithBat>("Player 1").Set("HitColor", Red);
        var anim = bat.GetComponent<Animator>();
        Host.Frame();
        Press(KeyCode.Mouse0);
        Assert.True(Playing(bat, "FirstKick"));
        Assert.True(anim.GetBool("Attack"));
        // A second button while the first kick runs is ignored; after StopAttack the same button
        // starts SecondKick.
        Press(KeyCode.Mouse1);
        Assert.True(Playing(bat, "FirstKick"));
        bat.StopAttack();
        Press(KeyCode.Mouse1);
        Assert.True(Playing(bat, "SecondKick"));

        // Hits a frame apart keep the sprite red; 0.2 s after the last it is white, and 8 + 5
        // heals only to 10.
        bat.ChangeHealth(-1);
        Host.Frame();
        bat.ChangeHealth(-1);
        Assert.Equal(Red, bat.GetComponent<SpriteRenderer>().color);
        Host.Run(0.2f);
        Assert.Equal(Color.white, bat.GetComponent<SpriteRenderer>().color);
        bat.ChangeHealth(5);
        Assert.Equal(10, bat.Health);
        bat.StopAttack();
        Input.SetAxis("Horizontal", 1);
        Host.Run(0.06f);
        Assert.Equal(new Vector2(1.5f, 0), Velocity(bat));
        // Death sets the Dead bool, clears Life and stops the body.
        bat.ChangeHealth(-10);
        Assert.True(anim.GetBool("Dead"));
        Assert.False(bat.Life);
        Assert.Equal(new Vector2(0, 0), Velocity(bat));
    }

    [Fact]
    public void MeleeCombat()
    {
        var player = Fighter<PlayerFighter>("Player 1");
        player.DamagePower = 3;
        // The enemy starts 3 to the right of the player, sees within 5 and attacks within 1; its
        // DamagePower 2 and the player's 3 give the health numbers below.
        var enemy = Fighter<EnemyMelee>("Enemy", 3).Set("HitColor", Red).Set("SeeDistance", 5f).Set("AttackDistance", 1f);
        enemy.tag = "Enemy";
        enemy.DamagePower = 2;
        var weapon = Make<MeleeWeapon>("Fist", typeof(AudioSource)).Set("EnemyTag", "Enemy").Set("MainGo", player);
        weapon.Set("AS", weapon.GetComponent<AudioSource>());
        Host.Frame();
        Assert.True(Playing(enemy, "Walk"));
        Assert.True(enemy.transform.position.x < 3);
        Assert.True(FacingLeft(enemy));
        // At 0.5 away it attacks, and the Kick animation message takes 10 − 2 = 8; at 6 away,
        // beyond SeeDistance, it stands and a Kick changes nothing.
        enemy.transform.position = new Vector3(0.5f, 0, 0);
        Host.Frame();
        Assert.True(Playing(enemy, "Attack"));
        enemy.gameObject.SendMessage("Kick");
        Assert.Equal(8, player.Health);
        enemy.transform.position = new Vector3(6, 0, 0);
        Host.Frame();
        Assert.True(Playing(enemy, "Stay"));
        enemy.gameObject.SendMessage("Kick");
        Assert.Equal(8, player.Health);

        // damageToEnemy allows one hit: of two trigger contacts only the first deals 3 (10 to 7),
        // and the flag is cleared.
        player.damageToEnemy = true;
        weapon.gameObject.SendMessage("OnTriggerStay2D", enemy.GetComponent<BoxCollider2D>());
        weapon.gameObject.SendMessage("OnTriggerStay2D", enemy.GetComponent<BoxCollider2D>());
        Assert.Equal(7, enemy.Health);
        Assert.False(player.damageToEnemy);
        Assert.True(Playing(enemy, "GetDamage"));
        Assert.Equal(Red, enemy.GetComponent<SpriteRenderer>().color);
        // The GetDamage state outlasts the 0.2 s colour flash; only after ChangeHit(0) does the
        // enemy walk again.
        enemy.transform.position = new Vector3(2, 0, 0);
        Host.Run(0.2f);
        Assert.True(Playing(enemy, "GetDamage"));
        Assert.Equal(Color.white, enemy.GetComponent<SpriteRenderer>().color);
        enemy.ChangeHit(0);
        Host.Frame();
        Assert.True(Playing(enemy, "Walk"));
        // Dying also disables the enemy's collider.
        enemy.ChangeHealth(-7);
        Assert.True(Playing(enemy, "Dead"));
        Assert.False(enemy.GetComponent<BoxCollider2D>().enabled);

        // With NeedVal 2 the first Counter(1) is not enough and the second raises OnCompleteEvent.
        var checker = Make<EnemyChecker>("Checker").Set("NeedVal", 2);
        var button = Make<DeathButton>("Retry");
        int complete = 0, retry = 0;
        ((UnityEvent)checker.Get("OnCompleteEvent")).AddListener(() => complete++);
        ((UnityEvent)button.Get("OnClickEvent")).AddListener(() => retry++);
        // The camera follows the player but keeps y within MinY 0 and MaxY 5 and z at −10: player
        // y 9 gives 5, y 2 gives (1, 2, −10), y −3 gives 0.
        var camera = Make<CameraMovementVertical>("Camera").Set("MinY", 0f).Set("MaxY", 5f).Set("Speed", 100f).Set("Target", player.gameObject);
        camera.transform.position = new Vector3(0, 0, -10);
        checker.Counter(1);
        player.transform.position = new Vector3(1, 9, 0);
        // JoystickButton0 is expected to click the retry button once; by then the camera has
        // already reached 5.
        Press(KeyCode.JoystickButton0);
        Assert.Equal(0, complete);
        Assert.Equal(1, retry);
        Assert.Equal(5f, camera.transform.position.y);
        checker.Counter(1);
        player.transform.position = new Vector3(1, 2, 0);
        Host.Frame();
        Assert.Equal(1, complete);
        Assert.Equal(new Vector3(1, 2, -10), camera.transform.position);
        player.transform.position = new Vector3(1, -3, 0);
        Host.Frame();
        Assert.Equal(0f, camera.transform.position.y);
    }

    /// <summary>
    /// A gunner with a two-round magazine and MissChance 0, so hits land unless a test raises it.
    /// </summary>
    PlayerWithGun Gunner()
    {
        var gunner = Fighter<PlayerWithGun>("Player 1").Set("Bullet", bulletPrefab).Set("ShotPos", Make<Transform>("Muzzle"))
            .Set("AmmoUI", Make<Text>("Ammo")).Set("MissChance", 0);
        gunner.ammo = 2;
        return gunner;
    }

    [Fact]
    public void Gunfighter()
    {
        var gunner = Gunner();
        int respawns = 0;
        gunner.OnRespawnEvent.AddListener(() => respawns++);
        var camera = Make<CameraShooter>("Camera").Set("Target", gunner.transform).Set("MinY", 0f).Set("Speed", 1f);
        Host.Frame();
        // Holding the fire button sets fire and plays Shot; each Shot message then spawns a bullet
        // and counts down the magazine, 1/2 after the first.
        Input.SetKey(KeyCode.Mouse0, true);
        Host.Run(0.04f);
        Assert.True(gunner.fire);
        Assert.True(Playing(gunner, "Shot"));
        gunner.gameObject.SendMessage("Shot");
        Host.Frame();
        Assert.Equal(1, Count("Bullet(Clone)"));
        Assert.Equal("1/2", ((Text)gunner.Get("AmmoUI")).text);
        // The second shot empties the magazine: fire clears and Reload plays until the Reload
        // message refills it to 2.
        gunner.gameObject.SendMessage("Shot");
        Host.Frame();
        Assert.False(gunner.fire);
        Assert.True(Playing(gunner, "Reload"));
        gunner.gameObject.SendMessage("Reload");
        Assert.Equal(2, gunner.ammo);
        Input.SetKey(KeyCode.Mouse0, false);
        gunner.ChangeSpeedValue(1);
        Input.SetAxis("Horizontal", 1);
        Host.Run(0.06f);
        Assert.True(Playing(gunner, "Walk"));
        // The shooter camera sits at the gunner's x and at z −10.
        Assert.Equal(gunner.transform.position.x, camera.transform.position.x);
        Assert.Equal(-10f, camera.transform.position.z);
        Press(KeyCode.R);
        Assert.True(Playing(gunner, "Reload"));

        int misses = 0;
        gunner.OnMissEvent.AddListener(() => misses++);
        // With MissChance 100 the 5 damage is dodged: Health stays 10, OnMissEvent fires and the
        // walk velocity 1.5 is kept. At MissChance 0 the 10 damage kills, no miss is counted and
        // the body stops.
        gunner.Set("MissChance", 100).ChangeHealth(-5);
        Assert.Equal(10, gunner.Health);
        Assert.Equal(1, misses);
        Assert.Equal(new Vector2(1.5f, 0), Velocity(gunner));
        gunner.Set("MissChance", 0).ChangeHealth(-10);
        Assert.True(Playing(gunner, "Dead"));
        Assert.Equal(1, misses);
        Assert.Equal(new Vector2(0, 0), Velocity(gunner));
        gunner.RespawnTimer(0.5f);
        Host.Run(0.5f);
        Assert.Equal(1, respawns);

        // Reset the tally, then: with ShotSpeed 0.1 and Fire1 at 1 three bullets appear in 0.3 s,
        // at 0.5 none do, and back at 1 one appears within 0.05 s, so the first shot needs no
        // wait.
        Count("Bullet(Clone)");
        var gun = Make<Gun>("Gun").Set("Bullet", bulletPrefab).Set("ShotPos", Make<Transform>("Barrel"));
        gun.ShotSpeed = 0.1f;
        Input.SetAxis("Fire1", 1);
        Host.Run(0.3f);
        Assert.Equal(3, Count("Bullet(Clone)"));
        Input.SetAxis("Fire1", 0.5f);
        Host.Run(0.3f);
        Assert.Equal(0, Count("Bullet(Clone)"));
        Input.SetAxis("Fire1", 1);
        Host.Run(0.05f);
        Assert.Equal(1, Count("Bullet(Clone)"));
    }

    [Fact]
    public void Bullets()
    {
        var prefab = Make<bullet>("Shell", typeof(Rigidbody2D)).Set("Speed", 0.1f).Set("Damage", 2).Set("TagObjects", new[] { "Enemy" });
        Host.Prefab(prefab.gameObject);
        int dead = 0;
        prefab.OnDeadEvent.AddListener(() => dead++);
        var enemy = Fighter<LifeCreature>("Enemy");
        enemy.tag = "Enemy";
        var platform = Make<BoxCollider2D>("Platform");
        platform.tag = "Platform";
        // Euler(0, 180, 0) turns each shell to face left.
        GameObject Shoot(float y) => Object.Instantiate(prefab.gameObject, new Vector3(0, y, 0), Quaternion.Euler(0, 180, 0));

        var hit = Shoot(0);
        var stopped = Shoot(1);
        var unseen = Shoot(2);
        var lasting = Shoot(3);
        // After 0.1 s each shell has moved left to x −0.5.
        Host.Run(0.1f);
        Assert.Equal(-0.5f, hit.transform.position.x, 3);
        // An Enemy hit deals Damage 2 (10 to 8), and a Platform contact or leaving the view also
        // destroys a shell; the listener added on the prefab counts all 3 deaths.
        hit.SendMessage("OnTriggerEnter2D", enemy.GetComponent<BoxCollider2D>());
        stopped.SendMessage("OnTriggerEnter2D", platform);
        unseen.SendMessage("OnBecameInvisible");
        Host.Frame();
        Assert.Equal(8, enemy.Health);
        Assert.True(hit == null && stopped == null && unseen == null);
        Assert.Equal(3, dead);
        // The untouched shell is alive at 1.98 s and gone one frame later, the fourth death.
        Host.Run(1.88f);
        Assert.True(lasting);
        Host.Frame();
        Assert.True(lasting == null);
        Assert.Equal(4, dead);
    }

    [Fact]
    public void ArmedEnemies()
    {
        Fighter<PlayerFighter>("Player 1");
        var pistol = Fighter<EnemyWithPistol>("Pistol", 4).Set("SeeDistance", 5f).Set("AttackDistance", 2f).Set("Bullet", bulletPrefab);
        pistol.Set("ShotPos", pistol.transform);
        Host.Frame();
        Assert.True(Playing(pistol, "Walk"));
        Assert.True(FacingLeft(pistol));
        // The player stays at x 0 and AttackDistance is 2: coming in to 1.9 the pistol attacks, at
        // 2.2 it keeps attacking, at 2.4 it walks, and back at 2.2 it still walks, so at 2.2 the
        // state depends on the one before.
        foreach (var (x, state) in new[] { (1.9f, "Attack"), (2.2f, "Attack"), (2.4f, "Walk"), (2.2f, "Walk") })
        {
            pistol.transform.position = new Vector3(x, 0, 0);
            Host.Frame();
            Assert.True(Playing(pistol, state), x + " " + state);
        }
        pistol.gameObject.SendMessage("Shot");
        Assert.True(FacingLeft(GameObject.Find("Bullet(Clone)").transform));
        // After ChangeHit(1) it walks even at x 1; death then disables the script and the
        // collider.
        pistol.ChangeHit(1);
        pistol.transform.position = new Vector3(1, 0, 0);
        Host.Frame();
        Assert.True(Playing(pistol, "Walk"));
        pistol.ChangeHealth(-10);
        Assert.True(Playing(pistol, "Dead"));
        Assert.False(pistol.enabled);
        Assert.False(pistol.GetComponent<BoxCollider2D>().enabled);

        var player = Make<Transform>("Player");
        player.position = new Vector3(20, 0, 0);
        var waypoints = new[] { Make<Transform>("East"), Make<Transform>("West") };
        // Patrol runs between x 1 and −1 while the player is at 20, beyond SeeDistance 4; after
        // 0.24 s the enemy is at 0.9 and facing left.
        waypoints[0].position = new Vector3(1, 0, 0);
        waypoints[1].position = new Vector3(-1, 0, 0);
        var range = Fighter<EnemyRange>("Range").Set("PatrolPos", waypoints).Set("AttackDistnace", 2f).Set("ShotSpeed", 0.5f)
            .Set("Bullet", bulletPrefab).Set("ShotPos", Make<Transform>("Gun"));
        range.SeeDistance = 4;
        range.PatrolSpeed = 0.1f;
        Host.Run(0.24f);
        Assert.Equal(0.9f, range.transform.position.x, 3);
        Assert.True(FacingLeft(range));
        Host.Run(0.2f);
        Assert.True(range.transform.position.x < 0.5f);
        // Moving the player to x −4 sets Agred, and the enemy chases left at velocity (−1, 0).
        player.position = new Vector3(-4, 0, 0);
        Host.Frame();
        Assert.True(range.Agred);
        Assert.Equal(new Vector2(-1, 0), Velocity(range));
        // With the player 1 ahead, inside AttackDistnace 2, it stops and fires every ShotSpeed
        // 0.5: three bullets in 1.1 s.
        player.position = new Vector3(range.transform.position.x - 1, 0, 0);
        Count("Bullet(Clone)");
        Host.Run(1.1f);
        Assert.Equal(new Vector2(0, 0), Velocity(range));
        Assert.Equal(3, Count("Bullet(Clone)"));
        // Once the player is far away, 50 frames see Agred cleared, at least one turn back to
        // patrolling and no new bullet.
        player.position = new Vector3(range.transform.position.x - 3, 0, 0);
        Host.Frame();
        player.position = new Vector3(20, 0, 0);
        int turns = 0;
        for (int i = 0; i < 50; i++)
        {
            bool left = FacingLeft(range);
            Host.Frame();
            if (left != FacingLeft(range)) turns++;
        }
        Assert.False(range.Agred);
        Assert.True(turns > 0);
        Assert.Equal(0, Count("Bullet(Clone)"));

        // The turret turns toward PlayerGo's side, and its bullets face the same way.
        var turret = Fighter<BossTurrel>("Turret").Set("_bullet", bulletPrefab).Set("_shotPos", Make<Transform>("Barrel")).Set("PlayerGo", player.gameObject);
        player.position = new Vector3(-5, 0, 0);
        Host.Frame();
        Assert.True(FacingLeft(turret));
        turret.Fire();
        Assert.True(FacingLeft(GameObject.Find("Bullet(Clone)").transform));
        player.position = new Vector3(5, 0, 0);
        Host.Frame();
        Assert.False(FacingLeft(turret));
    }

    [Fact]
    public void Companion()
    {
        var pistol = Fighter<PlayerWithPistol>("Player 1");
        var friend = Make<FriendNpc>("Friend", typeof(Animator)).Set("Speed", 1f).Set("_target", pistol.gameObject).Set("_bullet", bulletPrefab);
        friend.Set("_shotPos", friend.transform).transform.position = new Vector3(-3, 0, 0);
        // The friend follows the player's state: Walk while the player walks, Attack while Mouse0
        // is held, Stay otherwise and during dialog.
        Input.SetAxis("Horizontal", 1);
        Host.Frame();
        Assert.True(pistol.Walk);
        Assert.True(Playing(friend, "Walk"));
        Assert.True(friend.transform.position.x > -3);
        Assert.True(FacingLeft(friend));
        Input.SetAxis("Horizontal", 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Host.Frame();
        Assert.True(pistol.kick);
        Assert.True(Playing(friend, "Attack"));
        Input.SetKey(KeyCode.Mouse0, false);
        Host.Frame();
        Assert.True(Playing(friend, "Stay"));
        Input.SetAxis("Horizontal", -1);
        Host.Frame();
        Assert.False(pistol.right);
        Assert.False(FacingLeft(friend));
        friend.gameObject.SendMessage("Fire");
        Assert.True(FacingLeft(GameObject.Find("Bullet(Clone)").transform));
        pistol.ChangeDialogState(true);
        Host.Frame();
        Assert.True(Playing(friend, "Stay"));

        // Host.Clear starts over; with a gunner walking and firing at once, the friend plays
        // AttackWalk.
        Host.Clear();
        var gunner = Gunner();
        friend = Make<FriendNpc>("Friend", typeof(Animator)).Set("Speed", 1f).Set("_target", gunner.gameObject);
        friend.transform.position = new Vector3(-3, 0, 0);
        Input.SetAxis("Horizontal", 1);
        Input.SetKey(KeyCode.Mouse0, true);
        Host.Run(0.04f);
        Assert.True(gunner.Walk && gunner.fire);
        Assert.True(Playing(friend, "AttackWalk"));
    }

    [Fact]
    public void Wheel()
    {
        var wheel = Make<ExampleWheelController>("Wheel", typeof(Rigidbody));
        wheel.acceleration = 1000;
        wheel.motionVectorRenderer = Make<Renderer>("MotionVectors");
        // Reads the _MotionAmount that the controller writes to the motion vector material.
        float Motion() => wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount"));
        Input.SetKey(KeyCode.UpArrow, true);
        Host.Frame();
        // Up arrow held: 0.2 after one frame and 0.25 after 0.2 s more, with angular velocity −100
        // about x; the down arrow brings it to about 0 in 0.1 s and to −0.25 in 0.2 s more.
        Assert.Equal(0.2f, Motion(), 3);
        Host.Run(0.2f);
        Assert.Equal(0.25f, Motion());
        Assert.Equal(-100f, wheel.GetComponent<Rigidbody>().angularVelocity.x, 3);
        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        Host.Run(0.1f);
        Assert.Equal(0f, Motion(), 3);
        Host.Run(0.2f);
        Assert.Equal(-0.25f, Motion());
    }
}
