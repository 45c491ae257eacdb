// A test for each job of ../shared/jobs.md and the rules it rests on, through the example's scenes and commands.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// The scene list is static, so it is filled once for all the tests here.
    /// </summary>
    static JobTests() => Host.AddScenes();
    static GameObject Go(string name) => GameObject.Find(name);
    static T Get<T>(string name) => Go(name).GetComponent<T>();

    // what the game wrote, then what is seen after the last command
    static string Do(params string[] commands)
    {
        var (log, seen) = (new StringWriter(), "");
        // Console output goes to log and is not restored, so lines such as "plays coin" written
        // during the commands come before the last report.
        Console.SetOut(log);
        foreach (var command in commands) seen = Host.Command(command);
        return log + seen;
    }

    /// <summary>
    /// The engine, input and prefs are static, so each test resets what earlier ones may have left;
    /// xUnit runs one class's tests one at a time. The "wait 0" is the frame that builds the scene.
    /// </summary>
    static string Load(int scene, params string[] commands)
    {
        (Player.horizontalMove, Player.IsFly) = (0, false);
        Input.SetKey(KeyCode.Space, false);
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(scene);
        return Do(["wait 0", .. commands]);
    }

    static void PlayerAt(float x, float y) => Go("Player").transform.position = new Vector3(x, y);

    [Fact]
    public void Job01_StartMenu()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        // Command trims the leading space.
        Load(0, " click Levels");
        // Find returns only active objects, so this checks which panel is shown.
        Assert.True(Go("LevelPanel") && !Go("StartPanel"));
        Do("click Back", "click Quit");
        Assert.True(Go("StartPanel") && !Go("LevelPanel") && quit);
    }

    [Fact]
    public void Job02_LevelSelect()
    {
        Assert.StartsWith("StartScene", Load(0, "click Levels", "click Level2"));
        Assert.Contains("Level1 |", Do("click Level1"));
    }

    [Fact]
    public void Job03_LevelLabelAndFadeIn()
    {
        Assert.Contains("Level:1", Load(1));
        Assert.True(Get<Image>("Black").color.a > .9f);
        Do("wait 1");
        Assert.True(Get<Image>("Black").color.a <= 0);
    }

    [Fact]
    public void Job04_Walking()
    {
        Assert.Contains("Player (3.60, 0.50)", Load(1, "down RightArrow", "wait .5", "up RightArrow", "wait .1"));
        Assert.Contains("Player (2.50, 0.50)", Do("down LeftArrow", "wait .2"));
        Assert.Equal((-1, 5), (Go("Player").transform.localScale.x, Get<Animator>("Player").GetFloat("running")));
    }

    [Fact]
    public void Job05_FlyingAndFalling()
    {
        Load(1, "down Space", "wait 1");
        var body = Get<Rigidbody2D>("Player");
        Assert.True(body.velocity.y is > 6 and < 8 && Get<Animator>("Player").GetBool("Fly") && Player.PowerTime < 4.5f);
        Do("up Space", "wait .5");
        Assert.InRange(body.velocity.y, -10.5f, -8.9f);
        Assert.Contains("Player (1.00, 0.50)", Do("wait 1"));
        Assert.False(Get<Animator>("Player").GetBool("Fly"));
        Player.PowerTime = 0;
        Assert.Contains("Player (1.00, 0.50)", Do("down Space", "down UpArrow", "wait .5"));
    }

    [Fact]
    public void Job06_PowerBar()
    {
        Load(1, "down Space", "wait .5");
        Assert.Equal(Player.PowerTime / Player.PowerMax, Get<Image>("PowerBar").fillAmount);
        Assert.Equal("P:" + Player.PowerTime.ToString("f2"), Get<Text>("PowerText").text);
    }

    [Fact]
    public void Job07_Echo()
    {
        Load(1, "wait 1");
        Assert.False(Go("Echo(Clone)"));
        Do("down Space", "wait .3");
        // Instantiate names each copy "Echo(Clone)".
        var echo = Go("Echo(Clone)");
        Assert.Equal(Go("echoPoint").transform.position.x, echo.transform.position.x);
        Do("wait .5");
        // echo still holds the reference, but Object's bool conversion turns false once the object
        // is destroyed; the same holds for coin and second below.
        Assert.False(echo);
    }

    [Fact]
    public void Job08_CollectionsAndCoin()
    {
        // (.|\n)* spans the lines in between. The 1-wide player overlaps the .5-wide coin trigger
        // at x 3 once its x passes 3 - .75 = 2.25.
        Assert.Matches("plays coin(.|\n)*P:5.02", Load(1, "down RightArrow", "wait .28"));
        var coin = Go("Coin");
        Assert.True(coin.GetComponent<Animator>().GetBool("IsPicked") && coin.transform.position.y > .5f);
        Do("wait .2");
        Assert.False(coin);
    }

    [Fact]
    public void Job09_Door()
    {
        Load(1, "wait 1");
        // The door trigger at x 20 is 1 wide, so overlap begins once the 1-wide player's x passes
        // 19.
        PlayerAt(18.6f, .5f);
        Assert.Contains("no Player", Do("down RightArrow", "wait .5"));
        Assert.True(PlayerPrefs.GetInt("level", 1) == 2 && Get<Image>("Black").color.a > .3f);
        Assert.Contains("Level2 |", Do("wait .7"));
        PlayerPrefs.SetInt("level", 5);
        GameManager.instance.NextLevel();
        Assert.Equal(5, PlayerPrefs.GetInt("level", 1));
    }

    [Fact]
    public void Job10_Death()
    {
        Load(1);
        var manager = GameManager.instance;
        manager.pausePanel.SetActive(true);
        Player.PowerTime = 1;
        // The player's 1 by 1 box at (15, 1) overlaps the saw's 1 by 1 square anywhere from x 14.5
        // to 15.5 at y .5, since both gaps stay under 1.
        PlayerAt(15, 1);
        Assert.Contains("no Player", Do("wait .1"));
        Assert.False(manager.pausePanel.activeSelf);
        Assert.Contains("Level1 | Player (1.00, 0.50) | Level:1 | P:5.00", Do("wait 1"));
        var second = new GameObject("Second").With(new GameManager());
        // A component made now gets Awake on the next frame, which this command runs.
        Do("wait 0");
        Assert.True(!second && GameManager.instance && GameManager.instance != manager);
    }

    [Fact]
    public void Job11_PauseMenu()
    {
        Load(1, "click Pause");
        var saw = Go("MovingSaw").transform.position;
        Assert.Contains("Player (1.00, 0.50) | Level:1 | P:5.00", Do("down Space", "down RightArrow", "wait .5"));
        // Vector3 == compares within 1e-5, so any saw movement while paused would show.
        Assert.True(Go("PausePanel") && saw == Go("MovingSaw").transform.position);
        Assert.DoesNotContain("Player (1.00, 0.50)", Do("click Continue", "wait .1"));
        Assert.False(Go("PausePanel"));
        Assert.StartsWith("StartScene", Do("click Pause", "click Back"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job12_OffScreenMarker()
    {
        Assert.EndsWith("marker up", Load(1, "down Space", "wait 1.5"));
        // With the camera at x 10 and 90 pixels per unit, the player's x of 1 lands at 960 + (1 -
        // 10) × 90 = 150.
        Assert.Equal(new Vector3(150, Screen.height), Go("Marker").transform.position); // the player's screen x
        Assert.EndsWith("marker in view", Do("up Space", "wait 1"));
        // A y of -4 maps to 540 + (-4 - 4) × 90 = -180, below the screen.
        PlayerAt(1, -4);
        Assert.EndsWith("marker down", Do("wait .1"));
        Assert.Equal(0, Go("Marker").transform.position.y);
    }

    [Fact]
    public void Job13_FpsCounter() => Assert.Contains("FPS: 60", Load(1, "wait .2"));

    [Fact]
    public void Job14_BackgroundMusic()
    {
        // 21 s outlasts one 20 s clip, so the pattern needs a second play after it.
        Assert.Matches("plays song[12](.|\n)*plays song[12]", Load(1, "wait 21"));
    }

    [Fact]
    public void Job15_ScrollingBackground()
    {
        Load(1, "wait 1");
        var background = Get<MeshRenderer>("Background");
        Assert.Equal(.1f, background.material.mainTextureOffset.x, .003f);
        Assert.True(background.sortingLayerName == "FrontGround" && background.sortingOrder == 0);
    }

    [Fact]
    public void Job16_MovingSaw()
    {
        Load(1, "wait .25");
        var saw = Go("MovingSaw").transform;
        // 15 is halfway between the points at 14.5 and 15.5, the .5 unit that speed 2 covers in
        // .25 s.
        Assert.Equal(15, saw.position.x, .05f);
        Do("wait .5");
        Assert.Equal(15.5f, saw.position.x);
        Do("wait .5");
        Assert.InRange(saw.position.x, 14.5f, 15.4f);
        PlayerAt(saw.position.x, .5f);
        Assert.Contains("dead", Do("wait .1"));
    }

    [Fact]
    public void Job17_FirePlatform()
    {
        Load(1);
        foreach (var (wait, on) in new[] { (".5", false), ("1", true), ("4", false), ("1", true), ("2", false) })
        {
            // The waits add up, so the states are checked at .5, 1.5, 5.5, 6.5 and 8.5 s.
            Do("wait " + wait);
            Assert.Equal(on, Get<CircleCollider2D>("FirePlatform").enabled && Get<Animator>("FirePlatform").GetBool("isFire"));
        }
        PlayerAt(16.5f, 1);
        Assert.Contains("dead", Do("wait 3"));
    }

    [Fact]
    public void Job18_RockHead()
    {
        Load(1);
        var rock = Get<Rigidbody2D>("RockHead");
        PlayerAt(10, .5f);
        Do("down RightArrow", "wait .6", "up RightArrow", "wait .6");
        // The floor's top is at y 0 and the rock's solid box is 1 high, so at rest its centre is
        // at about .5.
        Assert.True(!rock.isKinematic && rock.position.y < .51f && Get<Animator>("RockHead").GetBool("IsBottomHit"));
        Do("wait 8");
        Assert.True(rock.isKinematic && rock.transform.position == new Vector3(12, 5));
        PlayerAt(12, .5f);
        Assert.Contains("no Player", Do("wait .8"));
        Assert.Contains("Player (1.00, 0.50)", Do("wait 1"));
    }

    [Fact]
    public void Job19_Trampoline()
    {
        Load(1);
        // The trampoline's top is at y .5, so the player's bottom, at 1 here, drops half a unit
        // onto it.
        PlayerAt(5.5f, 1.5f);
        Do("wait .3");
        Assert.True(Get<Rigidbody2D>("Player").velocity.y > 5 && Get<Animator>("Trampoline").GetBool("Jump"));
    }

    [Fact]
    public void Job20_RoadBlock()
    {
        Load(1);
        var block = Get<roadBlock>("RoadBlock");
        PlayerAt(6.5f, .5f);
        // An x past 11 means the player got beyond the walls at x 9.
        Assert.Contains("Player (11.", Do("down RightArrow", "wait 1"));
        Assert.All(block.target.Append(block.gameObject), t => Assert.Equal(.3f, t.GetComponent<SpriteRenderer>().color.a));
        block.alpha = .9f;
        PlayerAt(6.5f, .5f);
        Do("wait .5");
        Assert.Equal(.3f, block.target[0].GetComponent<SpriteRenderer>().color.a);
    }
}
