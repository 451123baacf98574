// The start: builds the scene "Test" in code, as the Unity editor's saved scene would, and plays it
// from a frame script on standard input, as the player's keyboard and mouse would (see README.md).
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static int frames;

    public static void Main()
    {
        // Invariant culture keeps Status's interpolated numbers and vectors formatted with dots on
        // every machine, so its output can be compared line by line.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        // Each script line steps its frames and then prints exactly one status line. The loop ends
        // at end of input or once Engine.quit is set: "1\n1 quit\n1\n" prints two lines, because
        // the quit token stops the loop before the third line is read.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Play(line);
            Console.WriteLine(Status());
        }
    }

    /// <summary>Puts "Test" in the build settings and loads it.</summary>
    public static void Start()
    {
        SceneManager.Register("Test", BuildTest);
        SceneManager.LoadScene("Test");
        // Start can be called again, as each test does, so it clears a quit left by an earlier run
        // and restarts the frame count behind Status's time.
        Engine.quit = false;
        frames = 0;
    }

    /// <summary>One script line, "N token...": the menu's buttons first, then N frames of 0.02 s with the tokens held.</summary>
    public static void Play(string line)
    {
        // The first word is the frame count, parsed on each pass of the frame loop; every later
        // word is a token.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The menu is looked up again on each line, because a restart can rebuild the scene with
        // new objects.
        var menu = GameObject.Find("Menu").GetComponent<ResetScene>();
        var held = new List<string>();
        var axes = new Dictionary<string, float>();
        // Tokens take effect in order, before any frame runs. "restart" and "quit" act at once.
        // "name=value" sets an axis, with underscores turned into spaces, so "Mouse_X=1" sets
        // "Mouse X" to 1. Any other word, such as "Fire1" or "Escape", is a held button.
        foreach (var word in words.Skip(1))
        {
            var axis = word.Split('=');
            if (word == "restart") menu.Restart();
            else if (word == "quit") menu.QuitGame();
            else if (axis.Length == 2) axes[axis[0].Replace('_', ' ')] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            else held.Add(word);
        }
        // This replaces everything held on the previous line, so a line without tokens releases
        // all buttons and zeroes all axes. A button held on two lines in a row is not a new press
        // at the start of the second line, because the stub's Input compares against the previous
        // frame.
        Input.Set(held, axes);
        // The count is checked before each frame, so a quit stops the rest of the line. "150" adds
        // three seconds, and Status then reports t=3.00.
        for (int frame = 0; frame < int.Parse(words[0]) && !Engine.quit; frame++)
        {
            Engine.Step(0.02f);
            frames++;
        }
    }

    public static string Status()
    {
        var enemy = GameObject.Find("Enemy");
        var waves = GameObject.FindGameObjectsWithTag("ShockWave");
        // Creatures and the door read "gone" once Find no longer returns them, because destroyed
        // objects compare equal to null.
        return $"t={frames * 0.02:F2} player={GameObject.Find("Player").transform.position} look={Camera.main.transform.forward}"
            + $" cursor={Cursor.lockState} charge={GameObject.Find("ChargeBar").GetComponent<Image>().fillAmount:F2}"
            + $" {Creature("Target")} {Creature("Enemy")} facing={(enemy == null ? "gone" : enemy.GetComponent<Life>().textLife.transform.forward)}"
            + $" bullets={Count("BulletGun")} shots={Count("Bullet")} waves={waves.Length}{(waves.Length > 0 ? " " + waves[0].transform.localScale : "")}"
            + $" smoke={Count("Smoke")} door={(GameObject.Find("Door") == null ? "gone" : "yes")}";
    }

    /// <summary>
    /// Prefabs are kept out of the scene list, so only instantiated copies are counted.
    /// </summary>
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    static string Creature(string name)
    {
        var creature = GameObject.Find(name);
        return creature == null ? $"{name}=gone" : $"{name}={creature.GetComponent<Life>().textLife.GetComponent<TextMesh>().text} {creature.transform.position}";
    }

    static void BuildTest()
    {
        // Every prefab made here stays out of the scene until it is instantiated: the smoke, the
        // wave, the charged shot and the pistol bullet. The tags decide what Status counts:
        // "Bullet" counts charged shots as shots, and "BulletGun" counts pistol bullets.
        var smoke = Engine.Prefab("Smoke");
        smoke.tag = "Smoke";
        var shockWave = Prefab("ShockWave", "ShockWave", 0.5f);
        // Because the wave is a trigger, its overlaps send OnTriggerEnter and OnTriggerExit, and
        // CharacterController.Move is never blocked by it.
        shockWave.GetComponent<Collider>().isTrigger = true;
        var wave = shockWave.AddComponent<ShockWaveBehavior>();
        wave.minSize = new(0.5f, 0.5f, 0.5f);
        wave.maxSize = new(4, 4, 4);
        wave.particle = smoke;
        var chargedShot = Prefab("ChargedShot", "Bullet", 0.4f);
        chargedShot.AddComponent<ProjectileBehavior>().shockWave = shockWave;
        var bullet = Prefab("Bullet", "BulletGun", 0.2f);
        bullet.AddComponent<BulletBehavior>();

        // The ground's top face is at y = -0.5 + 0.5 = 0. The player's box, centred at y = 1 with
        // height 2, rests on it face to face, which does not count as an overlap.
        var ground = Place("Ground", new(0, -0.5f, 0), new(100, 1, 100));
        ground.AddComponent<Collider>();
        ground.layer = 8;
        var player = Place("Player", new(0, 1, 0), new(1, 2, 1));
        player.tag = "Player";
        var movement = player.AddComponent<PlayerMovement>();
        movement.controller = player.AddComponent<CharacterController>();
        // Place sets the parent before the position. The world origin therefore becomes a local
        // offset of (0, -1, 0), which is the player's feet.
        movement.groundCheck = Place("GroundCheck", new(0, 0, 0), new(1, 1, 1), player.transform).transform;
        // The ground is on layer 8, so this mask is 1 << 8 = 256.
        movement.groundMask = 1 << ground.layer;
        var camera = Place("Camera", new(0, 1.6f, 0), new(1, 1, 1), player.transform);
        camera.tag = "MainCamera";
        camera.AddComponent<MouseLook>().playerBody = player.transform;
        var shooter = camera.AddComponent<FPSShooter>();
        shooter.cam = camera.AddComponent<Camera>();
        // Relative to the camera at (0, 1.6, 0), the fire point sits 1.2 ahead along the camera's
        // local z.
        shooter.firePoint = Place("FirePoint", new(0, 1.6f, 1.2f), new(1, 1, 1), camera.transform).transform;
        shooter.chargeBar = Place("ChargeBar", new(0, 0, 0), new(1, 1, 1));
        shooter.chargeBar.AddComponent<Image>();
        shooter.projectilePistol = bullet;
        shooter.projectile = chargedShot;

        Creature("Target", new(0, 1, 10));
        var patrol = Creature("Enemy", new(4, 1, 8.5f)).AddComponent<PatrolingEnemy>();
        // The enemy starts on its first waypoint, and the second is 4 units along x.
        patrol.wayPoints = new[] { Place("WayPoint1", new(4, 1, 8.5f), new(1, 1, 1)), Place("WayPoint2", new(8, 1, 8.5f), new(1, 1, 1)) };
        patrol.speed = 1;
        // The door spans x 5..7 and z 9.75..10.25, beside the target at (0, 1, 10).
        var door = Place("Door", new(6, 1.5f, 10), new(2, 3, 0.5f));
        door.AddComponent<Collider>();
        door.AddComponent<DoorBehavior>();
        Place("Menu", new(0, 0, 0), new(1, 1, 1)).AddComponent<ResetScene>();
    }

    static GameObject Place(string name, Vector3 position, Vector3 scale, Transform parent = null)
    {
        var placed = new GameObject(name);
        placed.transform.parent = parent;
        placed.transform.position = position;
        placed.transform.localScale = scale;
        return placed;
    }

    /// <summary>A prefab: outside the scene, with a box of the given size.</summary>
    static GameObject Prefab(string name, string tag, float size)
    {
        var prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.transform.localScale = new(size, size, size);
        prefab.AddComponent<Collider>();
        prefab.AddComponent<Rigidbody>();
        return prefab;
    }

    /// <summary>A creature with Life and a health text above it that faces the camera.</summary>
    static GameObject Creature(string name, Vector3 position)
    {
        var creature = Place(name, position, new(1, 2, 1));
        creature.AddComponent<Collider>();
        // The text is a child of the creature, so it follows the creature and is gone with it.
        var text = Place(name + "Text", position + Vector3.up * 1.5f, new(1, 1, 1), creature.transform);
        text.AddComponent<TextMesh>();
        text.AddComponent<UIFacePlayer>();
        creature.AddComponent<Life>().textLife = text;
        return creature;
    }
}
