// The host's part: registers the two scenes, loads the menu, runs the frame loop and plays the player's typed
// commands. The touch controls of the character kit are played here as commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine from console text, one command per line. Frames advance only through the
/// Engine.Step and Engine.Run calls made here, so the scene stays frozen between commands.
/// </summary>
public static class Host
{
    /// <summary>
    /// The menu is registered as scene 0 and the game as scene 1, then scene 0 is loaded. The
    /// single Step lets the menu's objects start before the first command is read.
    /// </summary>
    public static void Start()
    {
        Engine.AddScene(0, Scenes.Menu);
        Engine.AddScene(1, Scenes.Game);
        Engine.LoadScene(0);
        Engine.Step();
    }

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
        // When input runs out without a quit, Application.Quit ends the run the same way the quit
        // command does.
        if (!Engine.quit) Application.Quit();
    }

    /// <summary>Plays one command: tap, go, shoot, attack, click, slide, wait, look or quit.</summary>
    public static void Do(string line)
    {
        // Only the first space splits. For example, "go  Hero" gives the words "go" and " Hero",
        // and the trimmed argument is "Hero". An empty or all-space line returns before anything
        // is echoed.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        if (words[0] == "") return;
        Console.WriteLine("> " + line.Trim());
        // Any exception from a command is printed as its type and message, so the read loop keeps
        // going. This covers an unparsable number, a missing object or a missing component.
        try
        {
            switch (words[0])
            {
                case "tap": Tap(arg); break;
                case "go": Go(arg); break;
                case "shoot": Shoot(arg); break;
                case "attack": Attack(arg); break;
                case "click": Click(arg); break;
                // Sets the value of the first Slider found, then runs one frame.
                case "slide": UnityEngine.Object.FindObjectOfType<Slider>().value = Number(arg); Engine.Step(); break;
                case "wait": Engine.Run(Number(arg)); break;
                case "look": Look(); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("Commands: tap NAME, go NAME, shoot NAME, attack NAME, click NAME, slide VALUE, wait SECONDS, look, quit"); break;
            }
        }
        catch (Exception e) { Console.WriteLine($"{e.GetType().Name}: {e.Message}"); }
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads the same everywhere. Text such as "abc"
    /// throws, and Do prints the error.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Walks the tree depth first in preorder: the transform itself, then each child's whole
    /// subtree in child order. Inactive children are included.
    /// </summary>
    static IEnumerable<Transform> All(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(All));

    /// <summary>
    /// An object counts as on screen when it is active in the hierarchy and its world position is
    /// within 640 by 360 of the origin. An Image with alpha 0 does not count. A panel that Slide
    /// parks 2000 below, such as one at (0, -2000), fails the range test.
    /// </summary>
    static bool Shown(Transform t)
    {
        var image = t.GetComponent<Image>();
        var p = t.position;
        return t.gameObject.activeInHierarchy && Math.Abs(p.x) <= 640 && Math.Abs(p.y) <= 360 && !(image && image.color.a == 0);
    }

    static void Tap(string name)
    {
        // Names repeat across panels, for example "OK" and "Menu". The first match that is shown,
        // in preorder, is the one pressed.
        var buttons = All(GameObject.Find("Canvas").transform).Where(t => t.name == name && t.GetComponent<Button>()).ToList();
        var shown = buttons.FirstOrDefault(Shown);
        // The two messages tell apart a name with no button at all and a name whose buttons are
        // all hidden.
        if (shown == null) Console.WriteLine(buttons.Count == 0 ? "There is no button " + name : name + " is not shown");
        else if (!shown.GetComponent<Button>().interactable) Console.WriteLine(name + " is locked");
        else
        {
            // The click delegate is invoked directly, then one frame runs so the effects settle.
            shown.GetComponent<Button>().onClick();
            Engine.Step();
        }
    }

    /// <summary>Prints the shown part of the screen: panels, buttons (in brackets) and texts.</summary>
    static void Look()
    {
        var gm = UnityEngine.Object.FindObjectOfType<MyGameManager>();
        // Only the game scene has a MyGameManager. HERO[1] is the hero, because Scenes.Game fills
        // HERO with the camera rig, the hero and the hero controls, in that order.
        if (gm) Console.WriteLine($"Level {gm.CurrentLevel}, health {gm.HERO[1].GetComponent<PlayerHealth>().CurrentHealth}, time scale {Time.timeScale}");
        // Skip(1) leaves the Canvas itself out.
        foreach (var t in All(GameObject.Find("Canvas").transform).Skip(1).Where(Shown))
        {
            var text = t.GetComponent<Text>();
            var button = t.GetComponent<Button>();
            var image = t.GetComponent<Image>();
            var depth = 0;
            // Counts ancestors below the Canvas. A direct child of the Canvas gets depth 0, and a
            // grandchild gets depth 1 and is indented two spaces.
            for (var p = t.parent; p.parent != null; p = p.parent) depth++;
            var shown = button ? "[" + t.name + "]" + (button.interactable ? "" : " locked") : t.name;
            if (text) shown += ": " + text.text;
            if (image && image.sprite) shown += " (" + image.sprite.name + ")";
            // A partly filled image, such as the loading bar, prints its fill as a whole
            // percentage. For example, 0.25 prints as 25 percent.
            if (image && image.fillAmount < 1) shown += $" {image.fillAmount:P0}";
            Console.WriteLine(new string(' ', 2 * depth) + shown);
        }
    }

    /// <summary>
    /// Finds an active object by name, printing a message and returning null when there is none.
    /// </summary>
    static GameObject Target(string name)
    {
        var target = GameObject.Find(name);
        if (!target) Console.WriteLine("There is no " + name);
        return target;
    }

    /// <summary>
    /// Turns only around the vertical axis. It skips the turn when the point is straight above or
    /// below, since no heading exists there.
    /// </summary>
    static void Face(Transform mover, Vector3 point)
    {
        var to = point - mover.position;
        to.y = 0;
        if (to.magnitude > 0) mover.rotation = Quaternion.LookRotation(to);
    }

    /// <summary>The player on foot at 5 m/s, or the car while driving at 15 m/s, goes to the object, for a minute at most.</summary>
    static void Go(string name)
    {
        var target = Target(name);
        var gm = UnityEngine.Object.FindObjectOfType<MyGameManager>();
        if (!target || !gm) return;
        // Whether the car is being driven is read once, at the start. If the hero gets into a car
        // mid-walk, the on-foot check below stops the walk.
        var driving = gm.CarActivated;
        var mover = driving ? gm.CurrentCar.transform : gm.HERO[1].transform;
        // Stops after 3000 frames, on quit, or when the target object is destroyed.
        for (var frame = 0; frame < 3000 && !Engine.quit && target; frame++)
        {
            var to = target.transform.position - mover.position;
            to.y = 0;
            // Arrival is judged on the horizontal distance alone.
            if (to.magnitude < 0.05f) break;
            // Movement needs a running time scale. A car also needs its enabled VehicleController
            // and a non-kinematic body. On foot, the hero needs control, a nonzero moveSpeed and
            // no car in use.
            var canMove = Time.timeScale > 0 && (driving
                ? mover.GetComponent<EVP.VehicleController>().enabled && !mover.GetComponent<Rigidbody>().isKinematic
                : mover.GetComponent<TPSA_PlayerController>().CanControll && mover.GetComponent<HeroCtrl>().moveSpeed > 0 && !gm.CarActivated);
            if (!canMove) { Console.WriteLine(mover.name + " can't move now"); break; }
            Face(mover, target.transform.position);
            // The step is the smaller of the remaining distance and speed times deltaTime. For
            // example, on foot with deltaTime 0.02 each step is 0.1, and the last step covers the
            // exact remainder. The position is set directly, not through physics.
            mover.position += to.normalized * Math.Min(to.magnitude, (driving ? 15 : 5) * Time.deltaTime);
            Engine.Step();
        }
        // Printed whether the mover arrived, was blocked or hit the frame cap.
        Console.WriteLine(mover.name + " is at " + mover.position);
    }

    /// <summary>The hero turned to the named object, when the hero is on foot and in control.</summary>
    static GameObject HeroFacing(string name, string action)
    {
        var target = Target(name);
        var gm = UnityEngine.Object.FindObjectOfType<MyGameManager>();
        var hero = target && gm ? gm.HERO[1] : null;
        if (hero && hero.GetComponent<TPSA_PlayerController>().CanControll && !gm.CarActivated)
        {
            Face(hero.transform, target.transform.position);
            return hero;
        }
        // Target has already printed when the object is missing, so this message is only for a
        // hero who can't act.
        if (target) Console.WriteLine("You can't " + action + " now");
        return null;
    }

    /// <summary>As the held fire button: the pointer goes down, the gun fires once, the pointer goes up.</summary>
    static void Shoot(string name)
    {
        var hero = HeroFacing(name, "shoot");
        if (!hero) return;
        var kit = hero.GetComponent<TPSA_PlayerController>();
        var gun = hero.GetComponent<PlayerShooting>();
        // IsShooting stays true through the pointer down, one shot, the pointer up and one frame,
        // then it is cleared.
        kit.IsShooting = true;
        gun.FiringPanelPointerDown();
        gun.Shoot();
        gun.FiringPanelPointerUp();
        Engine.Step();
        kit.IsShooting = false;
    }

    /// <summary>A half-second swing of the machete, whose trigger is on only during the swing.</summary>
    static void Attack(string name)
    {
        var hero = HeroFacing(name, "attack");
        if (!hero) return;
        var kit = hero.GetComponent<TPSA_PlayerController>();
        // Scenes.Game builds the Machete trigger disabled. It is enabled only for 0.5 s of engine
        // time, so hits register only during the swing.
        var machete = hero.transform.Find("Machete").GetComponent<Collider>();
        kit.IsAttacking = machete.enabled = true;
        Engine.Run(0.5f);
        kit.IsAttacking = machete.enabled = false;
    }

    /// <summary>A mouse click on the object, seen from above.</summary>
    static void Click(string name)
    {
        var target = Target(name);
        if (!target) return;
        // Maps the object's world x and z to the click's x and y with z 0, which is the top-down
        // view.
        Engine.Click(new Vector3(target.transform.position.x, target.transform.position.z, 0));
        Engine.Step();
    }
}
