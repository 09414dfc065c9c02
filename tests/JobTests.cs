// One test for each job of JOBS.md, then the rules they rest on; each builds the example's scene.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Added to an object after Build, it records that the object's death sent it an OnDead message.
/// </summary>
public class DeathReceiver : MonoBehaviour
{
    public bool dead;

    void OnDead()
    {
        dead = true;
    }
}

public class JobTests
{
    static GameObject Get(string name) => Level.Find(name);

    /// <summary>
    /// Throws a NullReferenceException when the scene has no object of that name.
    /// </summary>
    static T Get<T>(string name) => Level.Find(name).GetComponent<T>();

    static string[] ShownNames() => Engine.objects.Where(o => o.activeSelf).Select(o => o.name).ToArray();

    static void Shown(bool shown, params string[] names)
    {
        foreach (var name in names)
            Assert.True(Get(name).activeSelf == shown, name);
    }

    /// <summary>
    /// Each hit gets its own frame, so destroys and coroutines started by one hit run before the
    /// next.
    /// </summary>
    static void Hit(string name, int times, int argument = 50)
    {
        for (int i = 0; i < times; i++)
        {
            Get(name).SendMessage("ApplyDamage", argument);
            Engine.Frame(Level.FrameTime);
        }
    }

    static string State() => Get<Animator>("Robot").state;

    /// <summary>
    /// Keys are down for this one frame only, since the frame clears them; the Animator's last
    /// played state tells which action won.
    /// </summary>
    static string Press(params string[] keys)
    {
        foreach (var key in keys)
            Input.Press(key);
        Engine.Frame(Level.FrameTime);
        return State();
    }

    /// <summary>
    /// One second is exactly the 50 frames the conversion needs before the car shows.
    /// </summary>
    static void ToCar()
    {
        Get<transformation>("Controls").switchCharacter();
        Level.Wait(1);
    }

    [Fact]
    public void PlayerDiesOnTheEighthHit()
    {
        Level.Build(1);
        var robot = Get("Robot");
        var receiver = robot.AddComponent<DeathReceiver>();
        var output = new StringWriter();
        // The console is captured so the printed sound line can be checked; it is not restored
        // afterwards.
        System.Console.SetOut(output);
        // Bar 400, seven hits of 50 leave 50; the eighth takes it to 0 and kills.
        Hit("Robot", 7);
        Assert.Contains("sound Hit at (0.00, 0.00, 0.00)", output.ToString());
        Assert.Equal(50, Get<Slider>("PlayerHealth").value);
        Assert.True(robot);
        Hit("Robot", 1);
        Assert.False(robot);
        Assert.True(receiver.dead);
        Shown(false, "PlayerHealth");
        Assert.NotNull(Get("Explosion(Clone)"));
        Shown(true, "LevelFailed");
    }

    [Fact]
    public void RobotAndCarShareHealth()
    {
        Level.Build(1);
        // Two hits take 400 to 300, which the car then shows; one car hit leaves 250, which the
        // robot keeps after turning back.
        Hit("Robot", 2);
        ToCar();
        Assert.Equal(300, Get<DamageManager>("Car").HP);
        Hit("Car", 1);
        Get<transformation>("Controls").ConvertToRobot();
        Assert.Equal(250, Get<DamageManager>("Robot").HP);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void LevelOneEnemyDiesOnLevelOneOnly(int level, bool dies)
    {
        Level.Build(1);
        // The scene is built as level 1, so Enemy1 has the level-one damage script, but
        // GameManager now reports the given level; only level 1 lets it die.
        GameManager.Instance.CurrentLevel = level;
        var enemy = Get("Enemy1");
        var receiver = enemy.AddComponent<DeathReceiver>();
        Hit("Enemy1", 7);
        Shown(false, "LevelComplete");
        // The killing hit is sent without a frame, then another hit before the frame that destroys
        // it; a single explosion shows the dead enemy is not killed twice.
        enemy.SendMessage("ApplyDamage", 50);
        Hit("Enemy1", 1);
        Assert.Equal(!dies, (bool)enemy);
        Assert.Equal(dies, receiver.dead);
        Assert.Equal(dies ? 1 : 0, Engine.objects.Count(o => o.name == "Explosion(Clone)"));
        Assert.Equal(dies, Get("LevelComplete").activeSelf);
    }

    /// <summary>
    /// Levels 2 and up build five enemies; the kills needed rise by one every two levels, e.g.
    /// level 6 needs 4.
    /// </summary>
    [Theory]
    [InlineData(2, 2)]
    [InlineData(3, 2)]
    [InlineData(4, 3)]
    [InlineData(5, 3)]
    [InlineData(6, 4)]
    [InlineData(7, 4)]
    [InlineData(8, 5)]
    public void KillsAcrossTheLevelCompleteTheTask(int level, int kills)
    {
        Level.Build(level);
        // Build hides the level-two health bars, so this checks that the first frame shows them
        // again.
        Shown(true, "Enemy1Health");
        var first = Get("Enemy1");
        for (int i = 1; i <= kills; i++)
        {
            Shown(false, "LevelComplete");
            Hit("Enemy" + i, 7);
            // The killing hit, then a second in its frame before the deferred destroy: no second kill.
            Get("Enemy" + i).SendMessage("ApplyDamage", 50);
            Hit("Enemy" + i, 1);
        }
        Shown(true, "LevelComplete");
        Assert.False(first);
        // A dead enemy's minimap icon is hidden as well as the object destroyed.
        Assert.True(first.GetComponent<bl_MiniMapItem>().hidden);
        Shown(false, "Enemy1Health");
        Assert.NotNull(Get("Explosion(Clone)"));
    }

    [Fact]
    public void KeysDriveTheCharacterOneFormAFrame()
    {
        Level.Build(1);
        // With two keys in one frame, R and P each win over T.
        Assert.Equal("Tank", Press("T"));
        Assert.Equal("Robot", Press("R", "T"));
        Assert.Equal("Plane", Press("P", "T"));
        Assert.Equal("Attack", Press("Fire1"));
        Assert.Equal("Punch", Press("Fire2"));
        Assert.Equal("Hit", Press("H"));
    }

    [Fact]
    public void JoystickMovesTheCharacter()
    {
        Level.Build(1);
        Input.Hold("Vertical", 1);
        Input.Hold("Horizontal", -0.5f);
        Engine.Frame(Level.FrameTime);
        var position = Get("Robot").transform.position;
        // Speed 0.1 for one frame: vertical 1 moves z by 0.1 and horizontal -0.5 moves x by -0.05,
        // so the character moves once per frame.
        Assert.Equal((0.1f, -0.05f), (position.z, position.x));
    }

    [Fact]
    public void FormButtonToggleCountsItsOwnCalls()
    {
        Level.Build(1);
        var controller = Get<TransformingRobotUserController>("Robot");
        string After(System.Action button)
        {
            button();
            return State();
        }
        // The toggle alternates by its own call count, ignoring the Robot and Tank buttons: its
        // first, second and third calls give Tank, Robot and Tank, whatever form the buttons set
        // in between.
        Assert.Equal("Tank", After(controller.switchCharacter));
        Assert.Equal("Robot", After(controller.Robot));
        Assert.Equal("Robot", After(controller.switchCharacter));
        Assert.Equal("Tank", After(controller.Tank));
        Assert.Equal("Tank", After(controller.switchCharacter));
    }

    [Fact]
    public void RobotTurnsIntoCarAfterOneSecond()
    {
        Level.Build(1);
        Get("Robot").transform.position = new Vector3(3, 0, 5);
        Get<Rigidbody>("Car").constraints = RigidbodyConstraints.FreezePositionY;
        Get<transformation>("Controls").switchCharacter();
        Assert.Equal("conToCar", State());
        Shown(false, "RobotButton");
        var shown = ShownNames();
        // 0.98 s is 49 frames, one short of a second, so nothing shown changes until the next
        // frame.
        Level.Wait(0.98f);
        Assert.Equal(shown, ShownNames());
        Level.Wait(0.02f);
        Shown(true, "CarButton", "Car", "RccCamera", "RccCanvas");
        Shown(false, "RobotCamera", "Robot", "ShootButton");
        Assert.False(Get<Image>("Joystick").enabled || Get<Image>("JoystickHandle").enabled);
        var position = Get("Car").transform.position;
        // The car takes the robot's x and z and sits 4.04 below it; the freeze set just before is
        // cleared.
        Assert.Equal((3f, -4.04f, 5f), (position.x, position.y, position.z));
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Car").constraints);
        Assert.Same(Get("Car"), Get<bl_MiniMap>("MiniMap").m_Target);
        Assert.Equal(Get("Car").transform, Get<EnemyFiring>("Enemy1").player);
    }

    [Fact]
    public void CarTurnsBackIntoRobot()
    {
        Level.Build(1);
        ToCar();
        Get("Car").transform.position = new Vector3(7, -4.04f, 2);
        Get<transformation>("Controls").ConvertToRobot();
        Shown(true, "Robot", "RobotCamera", "ShootButton");
        Shown(false, "CarButton", "Car", "RccCanvas", "RccCamera", "RobotButton");
        var position = Get("Robot").transform.position;
        // From the car at y -4.04 the robot stands at y 1; 126 is all six freeze flags,
        // 2+4+8+16+32+64.
        Assert.Equal((7f, 1f, 2f), (position.x, position.y, position.z));
        Assert.Equal("conToRobot", State());
        Assert.Equal((RigidbodyConstraints)126, Get<Rigidbody>("Car").constraints);
        Assert.Same(Get("Robot"), Get<bl_MiniMap>("MiniMap").m_Target);
        Assert.True(Get<Image>("Joystick").enabled && Get<Image>("JoystickHandle").enabled);
        Assert.Equal(Get("Robot").transform, Get<EnemyFiring>("Enemy1").player);
        // Half a second is 25 frames, after which the robot button returns and the animator is
        // grounded.
        Level.Wait(0.5f);
        Shown(true, "RobotButton");
        Assert.Equal("Grounded", State());
    }

    [Fact]
    public void ChangeTargetRetargetsActiveEnemiesOnly()
    {
        Level.Build(2);
        // Hiding Enemy5 first checks that only enemies on shown objects are retargeted.
        Get("Enemy5").SetActive(false);
        Get<transformation>("Controls").ChangeTarget(Get("Car"), Get("CarAim"));
        var active = Get<EnemyFiring>("Enemy1");
        var inactive = Get<EnemyFiring>("Enemy5");
        Assert.Equal((Get("Car").transform, Get("CarAim").transform), (active.player, active.target));
        Assert.Equal((Get("Robot").transform, Get("RobotAim").transform), (inactive.player, inactive.target));
    }

    [Theory]
    [InlineData(1, "Robot", "PlayerHealth")]
    [InlineData(1, "Enemy1", "Enemy1Health")]
    [InlineData(2, "Enemy1", "Enemy1Health")]
    public void HitTakesTheDamageFieldWhateverItsArgument(int level, string name, string bar)
    {
        Level.Build(level);
        // An argument of 1000 still takes only 50, so the bar goes from 400 to 350.
        Hit(name, 1, 1000);
        Assert.Equal(350, Get<Slider>(bar).value);
    }
}
