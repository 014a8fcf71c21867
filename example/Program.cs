// The start: it does Unity's part. It builds the game's scene in code, with blank placeholders for art
// and sound, then reads commands from standard input, a line each, and runs the game through Host.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        // ReadLine gives null once standard input ends, which ends the program; every other line,
        // blank ones included, goes to Command, which returns at once when a line has no words.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Scene.Command(line);
        }
    }
}

public static class Scene
{
    /// <summary>
    /// The ground gets this layer, and both build systems get it as the LayerMask 1 &lt;&lt; 8,
    /// that is 256.
    /// </summary>
    const int groundLayer = 8;
    /// <summary>
    /// Holds the twelve weapon objects after Build, so equip can check its target against them and
    /// switch them on and off.
    /// </summary>
    static GameObject[] weapons;

    public static void Build()
    {
        // Anything written to the console while the scene is built is thrown away; the saved
        // writer is put back just before the first frame runs.
        TextWriter output = Console.Out;
        Console.SetOut(TextWriter.Null);
        // Clears the objects, timers, coroutines, frame count, clock and input of any earlier
        // scene, so each Build starts empty.
        Host.Reset();
        // Holds templates. It is inactive, so every object made under it is inactive in the
        // hierarchy and gets no Start or Update while it stays there.
        GameObject prefabs = Make("Prefabs", null, Vector3.zero, false);
        GameObject ground = Make("Ground", null, new Vector3(0f, -0.5f, 0f));
        ground.layer = groundLayer;
        Box(ground, new Vector3(200f, 1f, 200f));

        Survival survival = Make("Survival").AddComponent<Survival>();
        // With tempature at 0.1, Survival lowers coldness by 0.1 a second, which is 0.002 per
        // 0.02-second frame, so coldness goes from 50 to 49 over a wait of 10.
        Set(survival, "hunger", 50f, "thirst", 50f, "sleep", 50f, "stamina", 100f, "coldness", 50f, "tempature", 0.1f, "weatherColdness", 0.1f,
            "hungerFloatMAX", 100f, "thirstFloatMAX", 100f, "sleepFloatMAX", 100f, "staminaFloatMAX", 100f, "coldnessFloatMAX", 100f);
        GameObject sounds = Make("AudioManager");
        sounds.AddComponent<AudioSource>();
        AudioManager audioManager = sounds.AddComponent<AudioManager>();
        // Gives each public AudioClip field of AudioManager a placeholder clip named after the
        // field, so a sound played from that field prints the field's name.
        foreach (FieldInfo clip in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            clip.SetValue(audioManager, new AudioClip(clip.Name));
        }
        Make("SwipeInput").AddComponent<SwipeInput>();
        GameObject environment = Make("Environment");
        environment.AddComponent<AudioSource>().clip = new AudioClip("wind");
        environment.AddComponent<EnvironmentAudio>();
        Animator fade = Make("Fade", null, Vector3.zero, false).AddComponent<Animator>();
        GameObject inventory = Make("Inventory");

        // Player holds RecoilHolder, which holds MainCamera, which holds Hands and Weapons, so the
        // tilt that Recoil gives the holder turns the camera and everything it carries.
        GameObject player = Make("Player", null, new Vector3(0f, 1f, 0f));
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        GameObject holder = Make("RecoilHolder", player, new Vector3(0f, 0.8f, 0f));
        holder.AddComponent<Recoil>();
        GameObject camera = Make("MainCamera", holder);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<FpsRaycast>().tabMenu = Make("TabMenu", null, Vector3.zero, false);
        VignetteAndChromaticAberration vignette = camera.AddComponent<VignetteAndChromaticAberration>();
        Animator hands = Make("Hands", camera).AddComponent<Animator>();
        GameObject weaponHolder = Make("Weapons", camera);
        FirstPersonController controller = player.AddComponent<FirstPersonController>();
        // The ammo counts are passed as floats. Set stores each value as it is, and a value whose
        // type differs from its field's makes the store throw.
        Set(controller, "m_IsWalking", true, "m_WalkSpeed", 5f, "m_RunSpeed", 10f, "m_RunstepLenghten", 0.7f, "m_JumpSpeed", 10f,
            "m_StickToGroundForce", 10f, "m_GravityMultiplier", 2f, "m_MouseLook", new MouseLook(), "m_UseFovKick", true,
            "m_UseHeadBob", true, "m_StepInterval", 5f, "m_JumpSound", new AudioClip("jump"), "m_LandSound", new AudioClip("land"),
            "m_FootstepSounds", new[] { new AudioClip("step1"), new AudioClip("step2") }, "handAnim", hands,
            "ammoText", Make("AmmoText").AddComponent<Text>(), "weaponAnim", weaponHolder.AddComponent<Animator>(),
            "muzzle", Make("MuzzleFlash", prefabs), "impact", Make("Impact", prefabs),
            "ammoAssault", 30f, "ammoAssaultMagazine", 2f, "ammoRifle", 5f, "ammoRevolver", 6f, "ammoShotgun", 6f, "ammoShotgunMagazine", 2f);
        string[] names = { "axe", "assaultRifle", "boneClub", "huntingRifle", "ironSpear", "pickAxe", "revolver", "shotgun", "stoneHatchet", "torch", "woodenBow", "woodenSpear" };
        // Each name gets a capitalised, inactive object under Weapons, so axe becomes Axe and
        // assaultRifle becomes AssaultRifle. The lower-case name is the controller field it is
        // stored in.
        weapons = names.Select(n => Make(char.ToUpper(n[0]) + n.Substring(1), weaponHolder, Vector3.zero, false)).ToArray();
        for (int i = 0; i < names.Length; i++)
        {
            weapons[i].AddComponent<Animator>();
            Set(controller, names[i], weapons[i]);
        }
        // Indexes 1, 3, 6 and 7 of names are assaultRifle, huntingRifle, revolver and shotgun, so
        // each muzzle point is a child of its gun and moves with it.
        Set(controller, "posMuzzleAssault", Make("MuzzleAssault", weapons[1]).transform, "posMuzzleSniper", Make("MuzzleSniper", weapons[3]).transform,
            "posMuzzlerevolver", Make("MuzzleRevolver", weapons[6]).transform, "posMuzzleShotgun", Make("MuzzleShotgun", weapons[7]).transform);
        // Makes spear1 to spear21. Each is an inactive spear 0.4 ahead of the camera with its own
        // gravity-free Rigidbody and box, stored in the controller field of the same name, and
        // each gets its own inventory slot.
        for (int i = 1; i <= 21; i++)
        {
            GameObject spear = Make("spear" + i, camera, new Vector3(0f, 0f, 0.4f), false);
            Set(spear.AddComponent<IronSpear>(), "speed", 20f, "damage", 25f);
            spear.AddComponent<Rigidbody>().useGravity = false;
            Box(spear, new Vector3(0.2f, 0.2f, 0.2f));
            spear.AddComponent<AudioSource>();
            Set(controller, "spear" + i, spear);
            Make("SpearSlot" + i, inventory).AddComponent<DragHandeler>();
        }

        GameObject bearObject = Make("Bear", null, new Vector3(30f, 0f, 30f));
        bearObject.AddComponent<Animator>();
        bearObject.AddComponent<NavMeshAgent>();
        bearObject.AddComponent<Animal>().MaxHealth = 100f;
        // The box is 2 high and its center is raised by 1, so it spans from the bear's feet to 2
        // above them instead of reaching half into the ground.
        Box(bearObject, new Vector3(1.5f, 2f, 2.5f)).center = new Vector3(0f, 1f, 0f);
        // A second camera tagged MainCamera, at the same height as RecoilHolder. Bear gets it as
        // takeDamageCam, beside the normal camera.
        GameObject damageCamera = Make("DamageCamera", player, new Vector3(0f, 0.8f, 0f));
        damageCamera.tag = "MainCamera";
        damageCamera.AddComponent<Camera>();
        Bear bear = bearObject.AddComponent<Bear>();
        // The patrol points at (30, 0, 40) and (40, 0, 30) are each 10 from the bear's start at
        // (30, 0, 30).
        Set(bear, "vignette", vignette, "endGamePanel", Make("EndGamePanel"), "BG_HORIZONTAL", Make("BG_HORIZONTAL"), "BG_VERTICAL", Make("BG_VERTICAL"),
            "rightArrow", Make("RightArrow"), "leftArrow", Make("LeftArrow"), "upArrow", Make("UpArrow"), "downArrow", Make("DownArrow"),
            "healthSlider", Make("HealthSlider").AddComponent<Slider>(), "speed", 3f, "player", player.transform, "handAnim", hands,
            "patrolPoint", new[] { Make("PatrolPoint1", null, new Vector3(30f, 0f, 40f)).transform, Make("PatrolPoint2", null, new Vector3(40f, 0f, 30f)).transform },
            "normalCam", camera, "takeDamageCam", damageCamera, "faded", fade);

        GameObject interactPanel = Make("InteractPanel");
        GameObject bed = Make("SleepingBag", prefabs);
        Box(bed, new Vector3(1f, 1f, 2f));
        // The sleeping-bag and campfire systems share one interact panel. The preview is an
        // inactive trigger of the bed's size, and Zemin is the sleeping-bag template under
        // Prefabs.
        Set(Make("BuildSystem").AddComponent<BuildSystem>(), "sleepPanel", Make("SleepPanel"), "hoursText", Make("SleepHoursText").AddComponent<Text>(),
            "hoursSlider", Make("SleepHoursSlider").AddComponent<Slider>(), "interactPanel", interactPanel, "yükseklik", 0.5f,
            "silikObje_Zemin", Preview("BedPreview", prefabs, new Vector3(1f, 1f, 2f)), "Zemin", bed.transform, "layer", (LayerMask)(1 << groundLayer), "faded", fade.gameObject);
        GameObject fire = Make("CampfirePrefab", prefabs);
        fire.AddComponent<campfire>();
        fire.AddComponent<Obj>().NAME = "Campfire";
        fire.AddComponent<AudioSource>().clip = new AudioClip("fire");
        Box(fire, new Vector3(1f, 1f, 1f));
        GameObject flame = Make("Flame", fire, Vector3.zero, false);
        // Layer 2 is Unity's built-in Ignore Raycast layer. The flame's trigger is four times as
        // wide and deep as the campfire's box and starts inactive.
        flame.layer = 2;
        Box(flame, new Vector3(4f, 2f, 4f)).isTrigger = true;
        flame.AddComponent<Hot>();
        Set(Make("BuildSystemCampFire").AddComponent<BuildSystemCampFire>(), "campfirePanel", Make("CampfirePanel"), "hoursText", Make("CampfireHoursText").AddComponent<Text>(),
            "woodText", Make("WoodText").AddComponent<Text>(), "deadPanel", Make("DeadPanel", null, Vector3.zero, false), "hoursSlider", Make("CampfireHoursSlider").AddComponent<Slider>(),
            "interactPanel", interactPanel, "player", controller, "yükseklik", 0.5f, "fireText", Make("FireText").AddComponent<Text>(),
            "silikObje_Zemin", Preview("CampfirePreview", prefabs, new Vector3(1f, 1f, 1f)), "Zemin", fire.transform, "layer", (LayerMask)(1 << groundLayer),
            "faded", fade.gameObject, "woodCount", 3f);

        // The three numbers are the hunger, thirst and stamina values that Items gets: 20, 5 and
        // 10 for the apple, and 0, 30 and 5 for the water.
        Item("Apple", new Vector3(3f, 0.25f, 3f), 20f, 5f, 10f, hands);
        Item("Water", new Vector3(-3f, 0.25f, 3f), 0f, 30f, 5f, hands);
        Console.SetOut(output);
        // Runs one frame, since 0.02 / 0.02 rounds to 1, so every active, enabled behaviour gets
        // Start, FixedUpdate and Update before the first command is read.
        Host.Run(Time.fixedDeltaTime);
    }

    /// <summary>
    /// Sets the active flag before parenting, so an active object made under an inactive parent is
    /// active itself yet inactive in the hierarchy. With a null parent the object sits at the root,
    /// where the local position is the world position.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 position = default, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.localPosition = position;
        return gameObject;
    }

    static BoxCollider Box(GameObject gameObject, Vector3 size)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    /// <summary>
    /// A kinematic body lets SleepbagTrans see overlaps through OnTriggerStay without physics
    /// pushing the preview.
    /// </summary>
    static Transform Preview(string name, GameObject prefabs, Vector3 size)
    {
        GameObject preview = Make(name, prefabs, Vector3.zero, false);
        preview.AddComponent<SleepbagTrans>();
        Box(preview, size).isTrigger = true;
        preview.AddComponent<Rigidbody>().isKinematic = true;
        return preview.transform;
    }

    /// <summary>
    /// Items names its thirst field thirsty. The 0.5 box sits at y 0.25, so its bottom rests on the
    /// ground's top at 0.
    /// </summary>
    static void Item(string name, Vector3 position, float hunger, float thirst, float stamina, Animator hands)
    {
        GameObject item = Make(name + "Item", null, position);
        Set(item.AddComponent<Items>(), "hunger", hunger, "thirsty", thirst, "stamina", stamina, "handAnim", hands);
        item.AddComponent<Obj>().NAME = name;
        Box(item, new Vector3(0.5f, 0.5f, 0.5f));
        item.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// Sets fields by name, private serialized ones too, as Unity does when it loads a scene.
    /// </summary>
    static void Set(object target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            // Pairs run name, value, name, value. GetField gives null for a name the type lacks,
            // so SetValue then throws NullReferenceException. A value of the wrong type throws
            // ArgumentException, and an odd count throws IndexOutOfRangeException. Nothing catches
            // these, so any of them ends Build.
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, pairs[i + 1]);
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string verb = words[0];
        // The name is every word after the verb, except that for axis, slide and click the last
        // word is an argument and is left out. So axis Mouse X 2.5 gives the name Mouse X and last
        // 2.5, while press Jump gives the name Jump.
        string name = string.Join(" ", words.Skip(1).Take(words.Length - (verb == "axis" || verb == "slide" || verb == "click" ? 2 : 1)));
        string last = words[words.Length - 1];
        // Looked up for every verb but used only by click, slide, equip and show. Find prefers an
        // active object with the name and falls back to an inactive one.
        GameObject target = Host.Find(name);
        switch (verb)
        {
            case "press":
                Input.Press(name);
                return;
            case "release":
                Input.Release(name);
                return;
            case "axis":
                Input.SetAxis(name, Number(last));
                return;
            case "mouse":
                // Sets the pointer from the second and last words, so mouse 400 300 puts it at the
                // middle of the 800 by 600 screen.
                Input.MoveMouse(Number(words[1]), Number(last));
                return;
            // down N and up N press and release mouse button N, which GetMouseButtonDown(N) and
            // GetMouseButtonUp(N) see during the next frame that runs.
            case "down":
                Input.Press("mouse " + last);
                return;
            case "up":
                Input.Release("mouse " + last);
                return;
            case "wait":
                // Host.Run rounds the seconds to whole 0.02-second frames, so wait 1 runs 50
                // frames and wait 0.005 runs none.
                Host.Run(Number(last));
                return;
        }
        if (!new[] { "click", "slide", "equip", "show" }.Contains(verb))
        {
            Console.WriteLine("unknown command: " + line);
        }
        else if (target == null || (verb == "equip" && !weapons.Contains(target)) || (verb == "slide" && target.GetComponent<Slider>() == null))
        {
            Console.WriteLine("no such object: " + name);
        }
        else if (verb == "click")
        {
            // Calls the method named by the last word on the target, as a button's handler would
            // run.
            target.SendMessage(last);
        }
        else if (verb == "slide")
        {
            Slider slider = target.GetComponent<Slider>();
            // Clamps the value into the slider's own range, so a slider from 1 to 12 set to 20
            // ends at 12.
            slider.value = Math.Clamp(Number(last), slider.minValue, slider.maxValue);
        }
        else if (verb == "equip")
        {
            // Turns the chosen weapon on and every other weapon off, so at most one weapon is
            // active after each equip.
            foreach (GameObject weapon in weapons)
            {
                weapon.SetActive(weapon == target);
            }
        }
        else
        {
            Show(target);
        }
    }

    /// <summary>
    /// Uses the invariant culture, so the decimal mark is always a dot. A word that is not a number
    /// throws FormatException, which nothing catches, so the program stops.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show(GameObject target)
    {
        Console.WriteLine(target.name + (target.activeInHierarchy ? " is active" : " is inactive") + " at " + target.transform.position);
        // Only Text and Slider components, and components whose type is in the same assembly as
        // Survival, are listed.
        foreach (Component component in target.GetComponents<Component>().Where(c => c is Text || c is Slider || c.GetType().Assembly == typeof(Survival).Assembly))
        {
            // Takes public instance fields declared by the component's own type, which leaves out
            // inherited fields and static ones such as AudioManager.Instance.
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                object value = field.GetValue(component);
                // An engine object prints by its name, or none when it compares equal to null. A
                // field holding a null reference fails the pattern and prints as an empty value.
                Console.WriteLine("  " + component.GetType().Name + "." + field.Name + " = " + (value is UnityEngine.Object o ? (o == null ? "none" : o.name) : value));
            }
        }
    }
}
