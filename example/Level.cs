// Does Unity's part for one level: builds its scene in code, each field wired as the scene wires it,
// and runs its frames. The tests build the same scene the same way.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    public const float FrameTime = 0.02f;
    static AudioClip[] hitSound;
    static GameObject effect;

    public static void Build(int level)
    {
        Engine.NewScene();
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.CurrentLevel = level;
        manager.levelFailedPanel = Hidden("LevelFailed");
        manager.levelCompletePanel = Hidden("LevelComplete");

        hitSound = new[] { new AudioClip { name = "Hit" } };
        effect = Hidden("Explosion");
        var playerHealth = Bar("PlayerHealth");

        var robot = new GameObject("Robot");
        robot.AddComponent<Animator>();
        robot.AddComponent<TransformingRobotCharacter>();
        robot.AddComponent<TransformingRobotUserController>();
        DamageManager robotDamage = Damage(robot.AddComponent<DamageManager>(), playerHealth);

        var car = Hidden("Car");
        car.AddComponent<Rigidbody>();
        robotDamage.car = Damage(car.AddComponent<DamageManager>(), playerHealth);
        robotDamage.car.robot = robotDamage;

        var controls = new GameObject("Controls").AddComponent<transformation>();
        controls.robot = robot;
        controls.car = car;
        controls.tempGameObjectInsideRobot = new GameObject("RobotAim");
        controls.tempGameObjectInsideCar = new GameObject("CarAim");
        controls.rccCanvas = Hidden("RccCanvas");
        controls.robotCam = new GameObject("RobotCamera");
        controls.rccCam = Hidden("RccCamera");
        controls.Robbtn = new GameObject("RobotButton");
        controls.carBtn = Hidden("CarButton");
        controls.joystick = new GameObject("Joystick").AddComponent<Image>().gameObject;
        controls.childjoystick = new GameObject("JoystickHandle").AddComponent<Image>().gameObject;
        controls.shootbtn = new GameObject("ShootButton");
        controls.map = new GameObject("MiniMap");
        controls.map.AddComponent<bl_MiniMap>().m_Target = robot;

        for (int i = 1; i <= (level == 1 ? 1 : 5); i++)
        {
            var enemy = new GameObject("Enemy" + i);
            var firing = enemy.AddComponent<EnemyFiring>();
            firing.player = robot.transform;
            firing.target = controls.tempGameObjectInsideRobot.transform;
            var health = Bar(enemy.name + "Health");
            if (level == 1)
            {
                Damage(enemy.AddComponent<DamageManagerEnemy>(), health).enemy = enemy;
            }
            else
            {
                health.SetActive(false);
                enemy.AddComponent<bl_MiniMapItem>();
                Damage(enemy.AddComponent<DamageManagerEnemylvl2>(), health).enemy = enemy;
            }
        }
        // The scene's first frame: every component starts before any input, a button's tap included.
        Engine.Frame(FrameTime);
    }

    // The scene's object of that name, shown or hidden; null when there is none.
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            Engine.Frame(FrameTime);
    }

    static GameObject Hidden(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    // Wires what the player's and the enemies' damage scripts share: hit sound, effect and health bar.
    static dynamic Damage(dynamic damage, GameObject health)
    {
        damage.HitSound = hitSound;
        damage.Effect = effect;
        damage.healthValue = health;
        return damage;
    }

    static GameObject Bar(string name)
    {
        var bar = new GameObject(name).AddComponent<Slider>();
        bar.value = 400;
        return bar.gameObject;
    }
}
