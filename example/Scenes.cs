// The host's part: the game's scenes, built in code with its real scripts, as the scene files would
// hold them. The values that make each job playable are listed in README.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Scenes
{
    /// <summary>
    /// LoadScene calls this with the level index after clearing the scene, so an index not listed
    /// here leaves the scene empty.
    /// </summary>
    public static void Build(int level)
    {
        switch (level)
        {
            case 0: Menu(); break;
            case 1: Game(); break;
            case 3: Planets(); break;
            case 6: Shop(); break;
            default: Console.WriteLine($"scene {level} is not in this build"); break;
        }
    }

    static void Menu()
    {
        Add<MainMenu>(new GameObject("MainMenu"));
        Add<ChangeScene>(new GameObject("ChangeScene"));
        // Add runs the setup before Wire, so the fields set there are kept and only the rest get
        // fresh objects.
        Add<Dificuldade>(new GameObject("Dificuldade"), d =>
        {
            d.Position1 = At("Dificuldade.Position1", -3);
            d.Position2 = At("Dificuldade.Position2", 0);
            d.Position3 = At("Dificuldade.Position3", 3);
        });
    }

    static void Game()
    {
        // Prefabs stay out of the scene, so only copies made with Instantiate are updated and
        // collide; the copies keep the tag and collider radius set here.
        var asteroid = Prefab("asteroid", "Enemie", 0.5f);
        Add<MoveToCentre>(asteroid, m => m.velocity1 = m.velocity2 = 3);
        var coin = Prefab("coin", "Coin", 0.5f);
        Add<DestroyThemselfs>(coin);
        Add<GameController>(new GameObject("GameController"), g =>
        {
            g.hazard = asteroid;
            g.coin = coin;
            g.spawnValues = new Vector3(1, 6, 0);
            g.spawnValues1 = new Vector3(1, 7, 0);
            g.StartWait = 2;
            g.waveWait = 4;
            g.SizeX1 = g.SizeY1 = g.SizeZ1 = 0.8f;
            g.SizeX2 = g.SizeY2 = g.SizeZ2 = 1.2f;
        });
        // This object is made before both scripts, so Wire sees both fields set; AddLife.Earth and
        // LoseLife.life4 are then the same object.
        var fourthLife = new GameObject("LoseLife.life4");
        Add<AddLife>(new GameObject("AddLife"), a => a.Earth = fourthLife);
        // Earth and the atmosphere both sit at the origin with radii 1 and 2, so they overlap from
        // the first fixed step and each gets OnTriggerEnter once. The ball at (3, 0, 0) with
        // radius 0.8 is 3 away, which is beyond 1.8 and 2.8, so at the start it touches neither.
        Add<LoseLife>(Collide(new GameObject("Earth"), 1), l =>
        {
            l.life4 = fourthLife;
            l.explosionLifes = Explosion("LoseLife.explosionLifes");
            l.ExplosionAteroids = Explosion("LoseLife.ExplosionAteroids");
        });
        var ball = Collide(new GameObject("Ball"), 0.8f);
        ball.transform.position = new Vector3(3, 0, 0);
        Add<BallControl>(ball, b => b.radius = new Vector3(3, 6, 0));
        // Add returns only after Wire, so whatever Wire puts in hit.CoinSound is already there
        // when changeVolume takes it below.
        var hit = Add<HitDestroy>(ball, h => h.explosion = Explosion("HitDestroy.explosion"));
        var atmosphere = Collide(new GameObject("AtmospehreScript.AtmosphereCollider"), 2);
        Add<atmosphereCollision>(atmosphere, a => a.explosion = Explosion("atmosphereCollision.explosion"));
        Add<AtmospehreScript>(new GameObject("AtmospehreScript"), a => a.AtmosphereCollider = atmosphere);
        Add<changeVolume>(new GameObject("changeVolume"), v => v.Coin = hit.CoinSound);
        Add<AdsManager>(new GameObject("AdsManager"));
        Add<ChangeScene>(new GameObject("ChangeScene"));
    }

    static void Planets()
    {
        // The order of names fixes the indexes ColorPlanets uses below: worlds[2] is Water, and so
        // on through worlds[8], Gold; Normal and Desert get no renderer.
        string[] names = { "Normal", "Desert", "Water", "Mars", "Moon", "Venus", "Blink", "Magma", "Gold" };
        var worlds = names.Select(n => new GameObject("ChoosePlanet.Worlds." + n)).ToArray();
        // UnlockWorld is added first so that its wired objects exist. ChoosePlanet is then handed
        // the same references, which Wire leaves alone because they are not null, so both scripts
        // hold the same objects.
        var u = Add<UnlockWorld>(new GameObject("UnlockWorld"), w =>
        {
            w.priceWater = 10;
            w.priceMars = 28;
            w.priceMoon = 29;
            w.priceVenus = 45;
            w.priceBlink = 60;
            w.priceMagma = 75;
            w.priceGold = 100;
        });
        Add<ChoosePlanet>(new GameObject("ChoosePlanet"), c =>
        {
            c.Worlds = worlds;
            c.playWater = u.playWater; c.PLayWater = u.PlayWater; c.WaterCanvasDiasppear = u.CanvasDisappearWater;
            c.playMars = u.playMars; c.PlayMars = u.PLayMars; c.MarsCanvasDisappear = u.CanvasDisappearMars;
            c.playMoon = u.playMoon; c.PlayMoon = u.PlayMoon; c.MoonCanvasDisappear = u.CanvasDisappearMoon;
            c.playVenus = u.playVenus; c.PlayVenus = u.PlayVenus; c.VenusCanvasDisappear = u.CanvasDisappearVenus;
            c.PlayBlink = u.PlayBlink; c.playBlink = u.playBlink; c.blinkCanvasDisappear = u.CanvasDissapearBlink;
            c.playMagma = u.playMagma; c.PlayMagma = u.PlayMagma; c.MagmaCanvasDisappear = u.CanvasDisappearMagma;
            c.playGold = u.playGold; c.PlayGold = u.PlayGold; c.GoldCanvasDisappear = u.CanvasDisappearGold;
        });
        Add<ColorPlanets>(new GameObject("ColorPlanets"), p =>
        {
            p.waterWorldRend = Paint(worlds[2], 1);
            p.MarsRend = Paint(worlds[3], 1);
            p.MoonRend = Paint(worlds[4], 1);
            p.VenusRend = Paint(worlds[5], 1);
            p.BlinkRend1 = Paint(worlds[6], 1);
            p.MagmaRend = Paint(worlds[7], 1);
            p.GoldRend = Paint(worlds[8], 2);
            p.BlinkRend2 = Paint(new GameObject("ColorPlanets.BlinkRend2"), 2);
            p.BlinkBlue = new[] { new Color(0.2f, 0.5f, 1, 1), new Color(0.6f, 0.8f, 1, 1) };
            p.WaterColor = new[] { new Color(0.1f, 0.4f, 0.9f, 1) };
            p.moonColor = new Color(0.8f, 0.8f, 0.8f, 1);
            p.AlmostBlack = new Color(0.05f, 0.05f, 0.05f, 1);
        });
        Add<ChangeScene>(new GameObject("ChangeScene"));
    }

    static void Shop()
    {
        var shop = Add<BuyShield>(new GameObject("BuyShield"), b =>
        {
            b.SimpleShieldPrice = 20;
            b.AdvancedShieldPrice = 50;
        });
        // ChangeScene is given BuyShield's wired objects, so both scripts act on the same ones.
        Add<ChangeScene>(new GameObject("ChangeScene"), c =>
        {
            c.coinBg = shop.NoCoins;
            c.CoinTxt = shop.noCoinsTxt;
            c.BgAttention = shop.BgAttention;
            c.TxtAttention = shop.TxtAttention;
        });
    }

    /// <summary>
    /// Returns the script so that later setups can read the fields Wire gave it.
    /// </summary>
    static T Add<T>(GameObject gameObject, Action<T> setup = null) where T : MonoBehaviour, new()
    {
        var script = gameObject.AddComponent<T>();
        setup?.Invoke(script);
        Wire(script);
        return script;
    }

    /// <summary>Wires each serialized field still empty as a scene file would: a fresh object named
    /// after the field. Fields of script types are left to the scripts, which find them.</summary>
    static void Wire(MonoBehaviour script)
    {
        // The public fields include inherited ones such as Component.gameObject, which Attach has
        // already set, so Wire skips it; private fields count only with SerializeField.
        foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var type = field.FieldType;
            bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
            // && binds before ||, so this matches GameObject fields or component fields that are
            // not scripts. Arrays such as GameObject[] match neither and stay null unless a setup
            // fills them, as it fills Worlds.
            bool wired = type == typeof(GameObject) || type.IsSubclassOf(typeof(Component)) && !type.IsSubclassOf(typeof(MonoBehaviour));
            if (!serialized || !wired || field.GetValue(script) != null) continue;
            // The name is "Type.field", for example "UnlockWorld.playWater", and Show prints it
            // under that name.
            var made = new GameObject(script.GetType().Name + "." + field.Name);
            // A Transform field gets the new object's own transform, since each object already has
            // one.
            field.SetValue(script, type == typeof(GameObject) ? made : type == typeof(Transform) ? made.transform : made.AddComponent(type));
        }
    }

    static Transform At(string name, float x)
    {
        var marker = new GameObject(name).transform;
        marker.position = new Vector3(x, 0, 0);
        return marker;
    }

    static GameObject Collide(GameObject gameObject, float radius)
    {
        gameObject.AddComponent<Collider>().radius = radius;
        return gameObject;
    }

    /// <summary>A prefab is an asset, out of the scene: only its copies are live.</summary>
    static GameObject Prefab(string name, string tag, float radius)
    {
        // new GameObject adds the prefab to the scene list, so it is taken out again; out of that
        // list it gets no Awake, Start, updates or triggers. A radius of 0 gives no collider.
        var prefab = new GameObject(name) { tag = tag };
        if (radius > 0) Collide(prefab, radius);
        SceneManager.objects.Remove(prefab);
        return prefab;
    }

    static GameObject Explosion(string name)
    {
        var explosion = Prefab(name, "Untagged", 0);
        // The copies carry this script, since Instantiate copies every component. The objects Wire
        // makes for a prefab script's fields are in the scene and are shared by all copies.
        Add<DestroyThemselfs>(explosion);
        return explosion;
    }

    static Renderer Paint(GameObject world, int materials)
    {
        var renderer = world.AddComponent<Renderer>();
        renderer.materials = Enumerable.Range(0, materials).Select(_ => new Material()).ToArray();
        return renderer;
    }
}
