/*
 * Exercises the driving-level scripts: each fact builds the few objects a script looks up, fills
 * its fields through Make, then calls its button methods or advances time and checks the resulting
 * objects, sounds and PlayerPrefs values. Settings, BusControls and Penalties are the shared
 * setups, and each runs at least one frame so the scripts' start-up work is done before any
 * assertion. Time moves only through Host.Frame and Run, so every timed expectation is counted in
 * frames of 0.05 s. PlayerPrefs keys set before a setup are the inputs the tests hand to the
 * scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : EngineTest
{
    /// <summary>
    /// Loads Level1 with the chosen day/night and weather keys. The four audio objects and the
    /// settings script's rain objects are in place before the single frame that lets the script
    /// start.
    /// </summary>
    static SettingScript Settings(int daynight, int weather)
    {
        PlayerPrefs.SetInt("daynight", daynight);
        PlayerPrefs.SetInt("weather", weather);
        Application.LoadLevel("Level1");
        foreach (string sound in new[] { "buttonclick", "Night", "Rain", "Thunder" })
        {
            Add<AudioSource>(sound);
        }
        SettingScript settings = Make<SettingScript>("Settings");
        // Drops0 and Drops1 begin inactive, so seeing one of them active proves the weather choice
        // switched it on.
        settings.rain = Many(2, "Drops", active: false);
        Host.Frame(0.05f);
        return settings;
    }

    [Fact]
    public void LevelSettingsSetSkyLightsMapsAndWeather()
    {
        // Day with weather 3 gives the day sky, the day lights and map, and no rain. The script is
        // also expected to leave Controls at 3 and sound at 2.
        Settings(1, 3);
        Assert.Equal(("day", 3, 2), (RenderSettings.skybox.name, PlayerPrefs.GetInt("Controls"), PlayerPrefs.GetInt("sound")));
        Assert.True(Active("Lights") && Active("daymap") && !Active("spotliht") && !Active("nightmap") && !Active("Drops0"));
        // Night with weather 1 turns on the night lamp, the night map, Drops1 and both the night
        // and rain loops, and sets gray ambient light.
        Settings(2, 1);
        Assert.Equal(("night", Color.gray), (RenderSettings.skybox.name, RenderSettings.ambientLight));
        Assert.True(Active("spotliht") && Active("nightmap") && Active("Drops1") && !Active("Lights"));
        Assert.True(GameObject.Find("Night").GetComponent<AudioSource>().isPlaying && GameObject.Find("Rain").GetComponent<AudioSource>().isPlaying);
        // Settings already ran one 0.05 s frame, so 398 more frames put the clock at 19.95 s with
        // thunder still silent. Two more frames reach 20.05 s, and by then it must be playing.
        Run(19.9f);
        Assert.False(GameObject.Find("Thunder").GetComponent<AudioSource>().isPlaying);
        Run(0.1f);
        Assert.True(GameObject.Find("Thunder").GetComponent<AudioSource>().isPlaying);
        // Weather 1 with day still gives the cloud sky and the night map, so the rain choice
        // outranks the day choice for these objects.
        Settings(1, 1);
        Assert.Equal("cloud", RenderSettings.skybox.name);
        Assert.True(Active("nightmap") && !Active("daymap"));
        // Weather 2 also uses the cloud sky, and it uses the spotlight in place of the day lights.
        Settings(1, 2);
        Assert.Equal("cloud", RenderSettings.skybox.name);
        Assert.True(Active("spotliht") && !Active("Lights"));
    }

    /// <summary>
    /// Both audio sources are switched off before the first frames, so any enabled indicator sound
    /// seen later comes from the script. Run(0.1f) here is two frames.
    /// </summary>
    static BusComponentsScript BusControls()
    {
        Add<AudioSource>("buttonclick");
        Obj("Left-Ind");
        Obj("right-ind");
        Obj("Headlight");
        BusComponentsScript controls = Make<BusComponentsScript>("BusControls");
        controls.horn.enabled = controls.indicator.enabled = false;
        Run(0.1f);
        return controls;
    }

    [Fact]
    public void BusLightsHornAndLampsFollowTheirButtons()
    {
        BusComponentsScript controls = BusControls();
        Assert.False(Active("Headlight") || Active("Left-Ind") || Active("right-ind"));
        // Each click toggles the headlight. The button sprite reads light-of while the lamp is on
        // and light-on while it is off.
        controls.headlightclicked();
        Assert.Equal((true, "light-of"), (Active("Headlight"), controls.headlightonoff.sprite.name));
        controls.headlightclicked();
        Assert.Equal((false, "light-on"), (Active("Headlight"), controls.headlightonoff.sprite.name));
        // The horn plays only while the button is held: down starts it and up stops it.
        controls.HornbtnClickeddown();
        Assert.True(controls.horn.isPlaying);
        controls.HornbtnClickedup();
        Assert.False(controls.horn.isPlaying);
        controls.leftIndicatorclicked();
        Assert.True(Active("Left-Ind") && controls.indicator.isPlaying);

        // Blinker and light12 are added only now, and one frame starts them with the left
        // indicator lit and l1 shown.
        LeftIndicator blinker = Make<LeftIndicator>("Blinker");
        light12 lights = Make<light12>("Lights");
        Host.Frame(0.05f);
        Assert.True(blinker.leftIndicator.activeSelf && lights.l1.activeSelf && !lights.l2.activeSelf);
        // Seven frames (0.35 s) switch the indicator off. Seven more switch it back on and swap l1
        // for l2, so both are checked on the same 0.35 s beat.
        Run(0.35f);
        Assert.False(blinker.leftIndicator.activeSelf);
        Run(0.35f);
        Assert.True(blinker.leftIndicator.activeSelf && lights.l2.activeSelf && !lights.l1.activeSelf);
    }

    [Fact]
    public void IndicatorAndHazardButtonsFollowTheirStateRules()
    {
        BusComponentsScript controls = BusControls();
        // Encodes the panel as L for the left lamp, R for the right lamp and + when the indicator
        // sound is enabled. An empty string means everything is off.
        string Lamps() => (Active("Left-Ind") ? "L" : "") + (Active("right-ind") ? "R" : "") + (controls.indicator.enabled ? "+" : "");
        System.Action hazard = controls.emergencyindicatorclicked, left = controls.leftIndicatorclicked, right = controls.rightIndicatorclicked;
        // The sequence traces these rules. Hazard lights both lamps. A side button replaces hazard
        // or the other side with that side alone. Pressing the same side again turns everything
        // off. A second hazard press also turns everything off.
        foreach ((System.Action click, string lamps) in new[] { (hazard, "LR+"), (left, "L+"), (right, "R+"), (left, "L+"), (left, ""), (right, "R+"), (hazard, "LR+"), (hazard, ""), (right, "R+") })
        {
            click();
            Assert.Equal(lamps, Lamps());
        }
    }

    /// <summary>
    /// Starts with 200 crash points. The bus carries a Rigidbody and SpeedMeter so the crash test
    /// can set its speed. One frame makes xptext show the starting 200.
    /// </summary>
    static crashXpDeductionScript Penalties()
    {
        PlayerPrefs.SetInt("crash", 200);
        Add<Slider>("SliderBrake");
        Add<AudioSource>("crash");
        foreach (string image in new[] { "1s", "2s", "3s", "4s", "5s" })
        {
            Add<Image>(image);
        }
        GameObject bus = Obj("Bus");
        bus.tag = "Bus";
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<SpeedMeter>();
        crashXpDeductionScript penalties = Make<crashXpDeductionScript>("Penalties");
        Host.Frame(0.05f);
        Assert.Equal("200", penalties.xptext.text);
        return penalties;
    }

    [Fact]
    public void FullBrakeCostsFiftyOncePerFourSeconds()
    {
        crashXpDeductionScript penalties = Penalties();
        // With the brake held fully, Penalties' frame plus 3.9 s (3.95 s) has taken one charge of
        // 50 and raised the crash box. Another 0.2 s (4.15 s) takes the second charge: 200 goes to
        // 150, then to 100.
        GameObject.Find("SliderBrake").GetComponent<Slider>().value = 1;
        Run(3.9f);
        Assert.Equal((150, "Hard Brake    -50", "150"), (PlayerPrefs.GetInt("crash"), penalties.crashtext.text, penalties.xptext.text));
        Assert.True(Active("crashbox"));
        Run(0.2f);
        Assert.Equal(100, PlayerPrefs.GetInt("crash"));
    }

    [Fact]
    public void CrashPenaltyFollowsTheSpeedBands()
    {
        crashXpDeductionScript penalties = Penalties();
        Collision hit = new Collision(Obj("Wall"));
        hit.gameObject.tag = "crash";
        // Each pair is a speed in km/h and its expected cost. 10 costs nothing, while readings
        // just under 25, 40, 55 and 56 cost 25, 50, 75 and 100.
        foreach ((float speed, int penalty) in new[] { (10f, 0), (25f, 25), (40f, 50), (55f, 75), (56f, 100) })
        {
            int before = PlayerPrefs.GetInt("crash");
            // Dividing by 3.6 turns km/h into m/s, and subtracting 0.001 keeps the reading just
            // below the listed speed. For example, 25 becomes 6.9434 m/s, about 24.996 km/h. The
            // frame that follows lets the bus's per-frame code see the new speed before the
            // collision arrives.
            GameObject.Find("Bus").GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed / 3.6f - 0.001f);
            Host.Frame(0.05f);
            penalties.gameObject.SendMessage("OnCollisionEnter", hit);
            Assert.Equal(before - penalty, PlayerPrefs.GetInt("crash"));
        }
        // The text left behind belongs to the last hit, the one in the 100 band.
        Assert.Equal("Drive Carefully  -100", penalties.crashtext.text);
    }

    [Fact]
    public void ResetDialogPausesAndResetsTheBus()
    {
        Collider player = MakePlayer();
        GameFailedScript2 zone = Add<GameFailedScript2>("ResetZone");
        RsetScript reset = Make<RsetScript>("Reset");
        zone.dia = reset.dia;
        GameObject bus = Obj("Bus1");
        bus.tag = "Bus";
        bus.AddComponent<Rigidbody>().isKinematic = true;
        // The camera controller starts disabled, so the later check shows that isk switched it on.
        Add<EVP.VehicleCameraController>("Main Camera").enabled = false;
        reset.collide.SetActive(true);
        // Entering the zone stops time and opens the dialog that the zone shares with the reset
        // script.
        Touch(zone, player);
        Assert.Equal((0f, true), (Time.timeScale, reset.dia.activeSelf));
        // no resumes time and closes both the dialog and the collider object.
        reset.no();
        Assert.Equal((1f, false, false), (Time.timeScale, reset.dia.activeSelf, reset.collide.activeSelf));
        // isk brings the collider object and Busses back on, makes the bus's body non-kinematic
        // and lets the camera follow again.
        reset.isk();
        Assert.True(reset.collide.activeSelf && reset.Busses.activeSelf && !bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>().enabled);
    }

    [Fact]
    public void RailwayCrossingRunsTheTrainAndOpensTheGates()
    {
        Collider player = MakePlayer();
        MoveTrain train = Make<MoveTrain>("Crossing");
        OpenBarrier gates = Make<OpenBarrier>("Gates");
        // The train, its sound and both gate animators start disabled. The gates get the train's
        // sound so that opening them can act on it.
        train.train.enabled = train.trainSound.enabled = gates.phatak1.enabled = gates.phatak2.enabled = false;
        gates.trainSound = train.trainSound;
        Touch(train, player);
        Assert.True(train.train.enabled && train.trainSound.isPlaying);
        gates.openGates();
        Assert.True(gates.phatak1.enabled && gates.phatak2.enabled);
        // At 2.9 s after openGates the train sound is still enabled. At 3.0 s it is switched off
        // and silent.
        Run(2.9f);
        Assert.True(train.trainSound.enabled);
        Run(0.1f);
        Assert.False(train.trainSound.enabled || train.trainSound.isPlaying);
    }

    [Fact]
    public void ImpulseKeyLiftsTheBody()
    {
        // The test adds no Rigidbody itself; the one read below is on the Bus object along with
        // the impulse script. After pressing E, two frames leave the body moving straight up at 6.
        EVP.RigidbodyImpulse impulse = Add<EVP.RigidbodyImpulse>("Bus");
        Host.Frame(0.05f);
        Host.Press(KeyCode.E);
        Host.Frame(0.05f);
        Host.Frame(0.05f);
        Assert.Equal(new Vector3(0, 6, 0), impulse.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void StarsFollowTheThresholdsAndAreNeverLowered()
    {
        // The thresholds are 100, 70 and 50 for three, two and one star, so 49 earns none, 50 one
        // and 70 two. The later 50 and 20 would earn fewer, but the stored count stays at 2 and
        // then at 3.
        foreach ((float time, int stars) in new[] { (49f, 0), (50f, 1), (70f, 2), (50f, 2), (100f, 3), (20f, 3) })
        {
            StarClass.SetStars(7, time, 100, 70, 50);
            Assert.Equal(stars, PlayerPrefs.GetInt("level7stars"));
        }
    }
}
