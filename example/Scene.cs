/*
 * Builds the whole game scene in code and keeps it in the static current. Each object is made at a
 * fixed position and given its components, and the behaviours' public fields are pointed at one
 * another. Every GameObject registers itself with FrameLoop when constructed, and frames walk that
 * list in order, so the creation order here is the order in which behaviours run each frame.
 * FrameLoop.Start stores Build and calls it again on every reload, replacing current with a fresh
 * Scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's scene, built in code: every script joined through its public fields, as the engine would load it.
public class Scene
{
    /// <summary>
    /// Replaced on every reload, so a Scene held from before keeps pointing at discarded objects.
    /// </summary>
    public static Scene current;

    public GameObject player, wall, camera, title;
    public Rigidbody body, station;
    public Animator walk, gateAnim, fixe, credits, endAnim;
    public Propultion[] thrusters = new Propultion[6];
    public Oxygen oxygen;
    public Handrail rail;
    public CameraTrack track;
    public Line line;
    public PopUp[] spots = new PopUp[4];

    public static void Build() => current = new Scene();

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static Animator Animated(string name) => Make(name).AddComponent<Animator>();

    Scene()
    {
        player = Make("player", 0, 0, -2);
        var trail = player.AddComponent<Player>();
        body = player.AddComponent<Rigidbody>();
        // With the frame loop's Rigidbody, each 0.02 s step multiplies velocity by 1 - 1 * 0.02 =
        // 0.98.
        body.drag = 1;
        player.AddComponent<Collider>();
        player.AddComponent<ConfigurableJoint>();
        walk = player.AddComponent<Animator>();

        var keys = new[] { KeyCode.I, KeyCode.K, KeyCode.J, KeyCode.L, KeyCode.U, KeyCode.O };
        var aims = new[] { Vector3.forward, Vector3.back, Vector3.right * -1, Vector3.right, Vector3.up, Vector3.up * -1 };
        for (int a = 0; a < 6; a++)
        {
            // Thrusters are separate objects placed at the player's start, not attached to it;
            // only bag ties each one to the player's body.
            var thruster = Make("thruster " + keys[a], 0, 0, -2);
            thruster.transform.forward = aims[a];
            var p = thrusters[a] = thruster.AddComponent<Propultion>();
            p.bag = body;
            p.input = keys[a];
            p.force = 5;
            p.particle = new[] { thruster.AddComponent<ParticleSystem>() };
            p.source = thruster.AddComponent<AudioSource>();
            p.source.clip = p.clip = new AudioClip("thrust");
        }

        var hull = Make("station", 0, 0, -4);
        station = hull.AddComponent<Rigidbody>();
        // Kinematic, so physics steps never move it; it is also the fixed end of the tether below.
        station.isKinematic = true;

        camera = Make("camera", 0, 2, -8);
        track = camera.AddComponent<CameraTrack>();
        track.listener = camera.AddComponent<AudioSource>();
        track.audioClip = new AudioClip("outside");
        track.pointA = Make("track A", -20, 0, 30).transform;
        track.pointB = Make("track B", 20, 0, 30).transform;
        track.trackAround = Make("track point", 0, 0, 30).transform;
        track.center = Make("center").transform;
        // Same position as the camera's start, so the camera begins where the fixed view is.
        track.fixedCamera = Make("fixed camera", 0, 2, -8).transform;
        track.target = track.face = player.transform;
        track.player = trail;

        var airlock = Make("airlock");
        var inside = airlock.AddComponent<Inside>();
        var zone = airlock.AddComponent<Collider>();
        // A trigger of radius 4 at the origin. With the player's default radius of 0.5, the two
        // overlap while their centres are under 4.5 apart, so the player starting at z = -2 begins
        // inside.
        zone.isTrigger = true;
        zone.radius = 4;
        inside.cam = track;
        inside.wall = wall = Make("wall", 0, 0, 4);

        var gate = Make("gate", 0, 0, 6).AddComponent<Gate>();
        gate.player = trail;
        gateAnim = gate.gateAnim = gate.gameObject.AddComponent<Animator>();
        gate.source = gate.gameObject.AddComponent<AudioSource>();
        gate.clip = new AudioClip("gate");

        // Spot positions; each prompt sits one unit above its spot and each spark on it.
        var places = new[] { new Vector3(0, 0, 14), new Vector3(5, 0, 16), new Vector3(-5, 0, 16), new Vector3(0, 5, 18) };
        for (int a = 0; a < 4; a++)
        {
            var at = places[a];
            var spot = spots[a] = Make("spot " + a, at.x, at.y, at.z).AddComponent<PopUp>();
            spot.camera = camera;
            spot.playerHands = player;
            spot.image = Make("prompt " + a, at.x, at.y + 1, at.z);
            spot.bar = spot.image.AddComponent<Image>();
            spot.timeMax = 3;
            spot.spark = Make("spark " + a, at.x, at.y, at.z);
            spot.source = spot.gameObject.AddComponent<AudioSource>();
            spot.clip = new AudioClip("fix");
        }

        oxygen = Make("oxygen").AddComponent<Oxygen>();
        oxygen.max = 60;
        oxygen.lightBar = Make("oxygen bar").transform;
        oxygen.bar = oxygen.lightBar.gameObject.AddComponent<Renderer>();
        oxygen.A = new Color(0, 1, 1);
        oxygen.B = new Color(1, 0, 0);
        oxygen.anim = Animated("breathing");
        oxygen.light1 = Make("light 1").AddComponent<Light>();
        oxygen.light2 = Make("light 2").AddComponent<Light>();
        oxygen.deadPanel = Animated("dead panel");

        // The rail runs along x = 10 from z = 0 to z = 6, with its trigger centred halfway at
        // radius 3. The look points lie one unit further along x.
        var railObject = Make("handrail", 10, 0, 3);
        rail = railObject.AddComponent<Handrail>();
        var touch = railObject.AddComponent<Collider>();
        touch.isTrigger = true;
        touch.radius = 3;
        rail.pointA = Make("rail A", 10, 0, 0).transform;
        rail.pointB = Make("rail B", 10, 0, 6).transform;
        rail.pointA2 = Make("look rail A", 11, 0, 0).transform;
        rail.pointB2 = Make("look rail B", 11, 0, 6).transform;
        rail.lookPoint = Make("look point", 11, 0, 0).transform;
        rail.grabPoint = Make("grab point", 10, 0, 0).transform;
        rail.anim = walk;
        rail.player = player;

        line = hull.AddComponent<Line>();
        line.line = hull.AddComponent<LineRenderer>();
        // Resizes the positions array to 11 entries, so positions[10], which Status reads, exists
        // from the start.
        line.line.positionCount = 11;
        line.ropePrefab = Make("rope link");
        line.ropePrefab.AddComponent<Rigidbody>();
        line.ropePrefab.AddComponent<ConfigurableJoint>();
        // Inactive, so the frame loop runs none of its components; Instantiate copies that flag
        // along with the object.
        line.ropePrefab.SetActive(false);
        line.fix = station;
        line.player = player;

        // Made last, so that its end state is the gate's last word in a frame.
        var game = Make("game").AddComponent<Game>();
        game.tittle = title = Make("title");
        game.credits = credits = Animated("credits");
        game.fixe = fixe = Animated("fixes counter");
        game.endAnim = endAnim = Animated("end");
        game.gate = gate;
        game.inside = inside;
    }

    // One line of what the screen shows, with the sounds played since the last line.
    public string Status()
    {
        // GetComponent returns only the first AudioSource of each object. Distinct keeps one name
        // per sound however often it played, and clearing the logs afterwards makes each status
        // line list only sounds since the previous one.
        var sources = FrameLoop.objects.Select(o => o.GetComponent<AudioSource>()).Where(s => s != null).ToList();
        var sounds = string.Join(",", sources.SelectMany(s => s.played).Distinct());
        sources.ForEach(s => s.played.Clear());
        return $"t={Time.time:0.00} pos={player.transform.position} oxygen={oxygen.oxygen:0.0} bar={oxygen.lightBar.localScale.x:0.00}"
            + $" dead={Oxygen.dead} title={title.activeSelf} paused={Game.pause} inside={Inside.inside} fixes={Game.fixeds}"
            + $" gate={gateAnim.state} end={endAnim.state} panel={oxygen.deadPanel.state} grab={rail.grab} rail={rail.position:0.00}"
            + $" camera={camera.transform.position} way={player.GetComponent<Player>().way.Count} rope={line.line.positions[10]} sounds={sounds}";
    }
}
