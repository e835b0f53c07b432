using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 15 to 18: walking the street, deliveries, street life and the top-down walker.</summary>
public class StreetTests : SceneTest
{
    /// <summary>
    /// Speed 2 is the factor behind every velocity the tests expect.
    /// </summary>
    static T Walker<T>(string name) where T : LifeCreature
    {
        var walker = Make<T>(name, typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer));
        walker.Speed = 2;
        return walker;
    }

    static bool Playing(Component c, string state) => c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    [Fact]
    public void StreetWalking()
    {
        var player = Walker<playerStreet>("Player");
        var rb = player.GetComponent<Rigidbody2D>();
        int bPressed = 0;
        ((UnityEvent)player.Get("OnBPress")).AddListener(() => bPressed++);
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        Host.Frame();
        // Both axes are held, but only the horizontal one moves the player, so there is no
        // diagonal speed.
        Assert.Equal(new Vector2(2, 0), rb.velocity);
        Assert.True(Playing(player, "Walk"));
        Input.SetAxis("Horizontal", 0);
        Host.Frame();
        Assert.Equal(new Vector2(0, 2), rb.velocity);
        Assert.True(Playing(player, "WalkUp"));
        Input.SetAxis("Vertical", 0);
        Host.Frame();
        Assert.True(Playing(player, "StayUp"));
        Input.SetAxis("Horizontal", -1);
        Host.Frame();
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Press(KeyCode.JoystickButton1);
        // The B button raises OnBPress only after JoyControl is set below.
        Assert.Equal(0, bPressed);

        PlayerPrefs.SetInt("JoyControl", 1);
        Input.SetAxis("HorizontalJ", 0.4f);
        Input.SetAxis("VerticalJ", -0.8f);
        Press(KeyCode.JoystickButton1);
        // With JoyControl on, the larger joystick axis wins: |-0.8| beats 0.4, so velocity is (0,
        // -0.8 * 2) = (0, -1.6).
        Assert.Equal(new Vector2(0, -1.6f), rb.velocity);
        Assert.Equal(1, bPressed);
        Input.SetAxis("HorizontalJ", 0.9f);
        Host.Frame();
        // Now 0.9 beats |-0.8|, so velocity is (0.9 * 2, 0) = (1.8, 0).
        Assert.Equal(new Vector2(1.8f, 0), rb.velocity);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);

        player.DialogChangeStateInt(1);
        Assert.True(Playing(player, "Dostavka"));
        // Dialog state 1 and isPaused both hold the player still despite held input.
        Host.Frame();
        Assert.Equal(new Vector2(0, 0), rb.velocity);
        player.DialogChangeStateInt(0);
        PlayerPrefs.SetInt("isPaused", 1);
        Host.Frame();
        Assert.Equal(new Vector2(0, 0), rb.velocity);
    }

    [Fact]
    public void Deliveries()
    {
        var player = Make<BoxCollider2D>("Player");
        player.tag = "Player";
        var delivered = Make<PostHouse>("House1");
        var next = Make<PostHouse>("House2");
        delivered.Need = next.Need = true;
        var list = Make<PostList>("List").Set("Houses", new[] { delivered, next });
        var door = Make<DoorStreet>("Door");
        int opened = 0;
        door.OnOpenEvent.AddListener(delivered.Deliver);
        door.OnOpenEvent.AddListener(() => opened++);
        var heroes = new[] { new GameObject("Hero0"), new GameObject("Hero1"), new GameObject("Hero2") };
        foreach (var hero in heroes)
        {
            hero.AddComponent<NpcWithDialog>();
            hero.SetActive(false);
        }
        var spawn = Make<Transform>("Spawn");
        spawn.position = new Vector3(12, 1, 0);
        var spawner = Make<NpcSpawner>("Spawner").Set("Heroes", heroes).Set("NumHeroes", new[] { 0, 1, 2 }).Set("List", list)
            .Set("PosSpawn", spawn).Set("Main", next).Set("DistForSpawn", 2f).Set("Target", player.gameObject);
        spawner.transform.position = new Vector3(10, 0, 0);
        Host.Frame();

        door.gameObject.SendMessage("OnTriggerStay2D", player);
        Assert.Equal(0, opened);
        // Standing in the trigger opens nothing until the door is clicked, and two stays after one
        // click open it only once.
        door.gameObject.SendMessage("OnMouseDown");
        door.gameObject.SendMessage("OnTriggerStay2D", player);
        door.gameObject.SendMessage("OnTriggerStay2D", player);
        Assert.Equal(1, opened);
        Assert.True(delivered.Completed);
        Assert.Equal(1, list.CompletHousesValue);
        // Leaving the trigger ends the open request, so a later stay does not reopen the door.
        door.gameObject.SendMessage("OnTriggerExit2D", player);
        door.gameObject.SendMessage("OnTriggerStay2D", player);
        Assert.Equal(1, opened);

        heroes[2].GetComponent<NpcWithDialog>().Dialog();
        // The player is within DistForSpawn (2) of the spawner at x 10, and with one house
        // delivered heroes[1] is the one activated.
        player.transform.position = new Vector3(9, 0, 0);
        Host.Frame();
        Assert.True(heroes[1].activeSelf);
        Assert.Equal(spawn.position, heroes[1].transform.position);
        Assert.False(heroes[0].activeSelf);
        // A hero deactivated by hand is not respawned.
        heroes[1].SetActive(false);
        Host.Frame();
        Assert.False(heroes[1].activeSelf);

        next.Deliver();
        var third = Make<PostHouse>("House3");
        third.Need = true;
        var talked = Make<NpcSpawner>("Spawner2").Set("Heroes", new[] { heroes[2] }).Set("NumHeroes", new[] { 2 }).Set("List", list)
            .Set("PosSpawn", spawn).Set("Main", third).Set("Target", player.gameObject);
        Host.Frame();
        talked.gameObject.SendMessage("OnTriggerStay2D", player);
        // heroes[2] has already run Dialog, so the second spawner must leave it inactive.
        Assert.False(heroes[2].activeSelf);
    }

    [Fact]
    public void StreetLife()
    {
        var person = Make<move>("Person");
        Host.Prefab(person.gameObject);
        var tracked = Make<Transform>("Player");
        tracked.position = new Vector3(3, 2, 0);
        var generator = Make<manGener>("Generator").Set("PosForTracking", tracked);
        generator.people = new[] { person.gameObject };
        generator.goRight = true;
        generator.speed = 0.1f;
        generator.maxTimer = 50;
        generator.posCreate = generator.transform;
        var camera = Make<CameraMovement>("Camera").Set("Target", tracked.gameObject);
        var sign = Make<LayerChanger>("Sign").Set("ChangeValue", 0.5f);
        sign.transform.parent = generator.transform;
        sign.transform.position = new Vector3(0, 2, 0);
        var courier = Make<Implementer>("Courier");
        courier.Speed = 1;
        var keeper = Make<DontDestroyedGo>("Keeper").Set("LevelForDestroy", 2);

        Host.Frame();
        var walker = GameObject.Find("Person(Clone)");
        // Renaming the first walker means later searches for "Person(Clone)" match only people
        // spawned after it.
        walker.name = "Walker";
        Assert.Equal(3f, generator.transform.position.x);
        Assert.Equal(3f, camera.transform.position.x);
        Assert.Null(sign.transform.parent);
        // The sign's z is its y plus ChangeValue: 2 + 0.5 = 2.5.
        Assert.Equal(2.5f, sign.transform.position.z);
        Host.Run(0.2f);
        Assert.Equal(4f, walker.transform.position.x, 3);
        Host.Run(0.9f);
        Assert.NotNull(GameObject.Find("Person(Clone)"));
        Host.Run(4.88f);
        // Assert.True leans on UnityEngine.Object's bool conversion, which is false once the
        // object is destroyed, even though the C# reference is still set.
        Assert.True(walker);
        Host.Frame();
        // Destroy takes effect at the end of the frame, so the walker is gone only after one more
        // frame.
        Assert.True(walker == null);

        var target = Make<Transform>("Bar door");
        target.position = new Vector3(1, 0, 0);
        courier.StartMoving(target);
        Host.Run(1.2f);
        var stop = courier.transform.position;
        // The courier stops short of the target, and moving the target later does not restart it.
        Assert.InRange(stop.x, 0.9f, 0.95f);
        target.position = new Vector3(5, 0, 0);
        Host.Frame();
        Assert.Equal(stop, courier.transform.position);

        SceneManager.LoadScene("Street");
        Host.Frame();
        Assert.True(keeper);
        Assert.True(courier == null);
        SceneManager.LoadScene("Bar");
        // LoadScene finishes on a later frame, so time must pass before the keeper is gone.
        Host.Run(0.04f);
        Assert.True(keeper == null);
    }

    [Fact]
    public void TopDownWalker()
    {
        var walker = Walker<player>("Walker");
        var spr = walker.GetComponent<SpriteRenderer>();
        Input.SetAxis("Vertical", 1);
        Host.Frame();
        Assert.Equal(new Vector2(0, 2), walker.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Playing(walker, "moveUp"));
        Input.SetAxis("Vertical", 0);
        Host.Frame();
        Assert.True(Playing(walker, "stayUp"));
        Input.SetAxis("Horizontal", -1);
        Host.Frame();
        Assert.True(Playing(walker, "moveUp"));
        Assert.True(spr.flipX);
        Input.SetAxis("Vertical", -1);
        Input.SetAxis("Horizontal", 1);
        Host.Frame();
        Assert.True(Playing(walker, "moveDown"));
        Assert.False(spr.flipX);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 0);
        Host.Frame();
        Assert.True(Playing(walker, "stayDown"));
    }
}
