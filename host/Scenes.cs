// The five scenes that Unity would load from the scene files, built in code: their objects, the
// scripts on them, the sprites (named by what they show) and the links between them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder below runs inside SceneManager.LoadScene after the object list has been replaced,
/// and every GameObject adds itself to that list when constructed. So the order of creation here is
/// the order in which the frame calls behaviours, and the order in which lookups by name meet
/// objects.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Shown by the upgrade label in both the home scene and the settings scene.
    /// </summary>
    const string upgradeText = "Upgrade to unlock all settings";
    /// <summary>
    /// One Sprite per name, shared by every scene and script that asks for it; the digit "3" set by
    /// Digits and the third entry of puzzle.ans are the same object.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    /// <summary>
    /// The x position of the last button made; it grows by 2 per button and no scene load resets
    /// it, so the buttons of later scenes keep moving right.
    /// </summary>
    static int buttons;

    /// <summary>
    /// These are the names that scripts and the host load; a name can differ from its builder, as
    /// the round scene is "PlusDlg".
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Splash", Splash);
        SceneManager.Register("HomeDlg", Home);
        SceneManager.Register("PlusDlg", Round);
        SceneManager.Register("GameOverDlg", GameOver);
        SceneManager.Register("Settings", Settings);
    }

    static void Splash()
    {
        // All four splash pictures start inactive, so show leaves them out until a script turns
        // them on.
        var splash = Add<IxteVik>("IxteVik");
        splash.bgImage = Picture("bgImage", "background", false);
        splash.logo = Picture("logo", "logo", false);
        splash.pencile = Picture("pencile", "pencil", false);
        splash.text = Picture("text", "title", false);
    }

    static void Home()
    {
        // The ad managers come first, so the interstitial exists when MainMenu starts.
        Add<Ad_Manager>("Ad_Manager");
        Add<Unity_Ad_Manager>("Unity_Ad_Manager");
        var operators = new[] { ("PlusUp", "+"), ("MinusUp", "-"), ("MulUp", "*"), ("DivUp", "/") }
            .Select(b => Button(b.Item1, b.Item2).transform).ToArray();
        foreach (var option in operators)
            option.localScale = new Vector3(0, 0, 0);
        // Parent of the question and answer pictures; activeInHierarchy checks the parent, so
        // switching it off hides them from show and from lookups by name.
        var puzzleScreen = Obj("puzzleScreen");
        var animation = Add<SetAnimation>("SetAnimation");
        animation.mainMenuoption = operators;
        animation.parentControl = puzzleScreen.transform;
        var menu = Add<MainMenu>("MainMenu");
        menu.UpgradeBtn = Button("UpgradeBtn", "upgrade");
        menu.text = Label("text", upgradeText).gameObject;
        menu.MyImage = new Texture2D(1, 1) { name = "MyImage" };
        foreach (var name in new[] { "MoreGames", "ShareIcon", "Settings", "RateButton" })
            Button(name, name);
        var rate = Add<RateAppPopup>("RateAppPopup");
        // Inactive, like the two popup buttons below, so tapping those fails with "no active
        // button" until a script activates them.
        rate.RateUs = Picture("RateUs", "rate us", false);
        rate.RateButton = Button("RateApp", "rate", false);
        rate.CloseButton = Button("CloseButton", "close", false);
        Add<ExitScript>("ExitScript");
        Add<IAP_Manager>("IAP_Manager");
        Add<FB_Manager>("FB_Manager");
        Add<ShareApp>("ShareApp").MyImage = menu.MyImage;
        var puzzle = Add<puzzleManager>("puzzleManager");
        // The sprites "1" to "5" and "1" to "10" come from the shared cache, so most of them are
        // the same digit sprites that the round scene uses.
        puzzle.ques = Enumerable.Range(1, 5).Select(i => Sp(i.ToString())).ToArray();
        puzzle.ans = Enumerable.Range(1, 10).Select(i => Sp(i.ToString())).ToArray();
        puzzle.Q_images = new[] { "Question1", "Question2" }.Select(n => Picture(n, null, true, puzzleScreen).GetComponent<Image>()).ToArray();
        puzzle.Ans_images = new[] { "Answer1", "Answer2", "Answer3" }.Select(n => Picture(n, null, true, puzzleScreen).GetComponent<Image>()).ToArray();
        puzzle.puzzleScreen = puzzleScreen;
        Add<solvatiaAdsSDK>("solvatiaAdsSDK");
        Add<ChartAds>("ChartAds");
        Add<ButtonHover>("ButtonHover");
        Add<Questions>("Questions");
    }

    static void Round()
    {
        // Answare reads the tap before Plus scores it, in the same frame.
        var answare = Digits(Add<Answare>("Answare"));
        // Plus is created after Answare, so in every phase of a frame Answare's method runs first.
        var plus = Digits(Add<Plus>("Plus"));
        plus.gameObject.AddComponent<AudioSource>();
        plus.FirstNumberTensLabel = Picture("FirstNumberTensLabel");
        plus.FirstNumberOnesLabel = Picture("FirstNumberOnesLabel");
        plus.OperatorLabel = Picture("OperatorLabel");
        plus.SecondNumberTensLabel = Picture("SecondNumberTensLabel");
        plus.SecondNumberOnesLabel = Picture("SecondNumberOnesLabel");
        plus.AnswerTensLabel = Picture("AnswerTensLabel");
        plus.AnswerOnesLabel = Picture("AnswerOnesLabel");
        (plus.spritePl, plus.spriteMi, plus.spriteMu, plus.spriteDv, plus.spriteQue) = (Sp("+"), Sp("-"), Sp("*"), Sp("/"), Sp("?"));
        (plus.Correct, plus.Wrong) = (Clip("Correct"), Clip("Wrong"));
        (answare.lblA1, answare.lblA2, answare.lblPRS) = (plus.AnswerTensLabel, plus.AnswerOnesLabel, plus.spriteQue);
        answare.ButtonPressed = Clip("ButtonPressed");

        var resources = Add<UpdatePlusDGResources>("UpdatePlusDGResources");
        // Ten number buttons, N0 to N9. The fields goN0 to goN9 and Number0 to Number9 are set by
        // name through reflection, so renaming one of them makes GetField return null and the
        // build throw.
        for (int i = 0; i < 10; i++)
        {
            var number = Button("N" + i);
            // A child with the same name holds the Animator. It has no collider and comes after
            // its button in the object list, so both a tap and a press argument "N3" find the
            // button itself.
            Obj("N" + i, number).AddComponent<Animator>();
            typeof(Answare).GetField("goN" + i).SetValue(answare, number);
            typeof(UpdatePlusDGResources).GetField("Number" + i).SetValue(resources, number);
        }
        resources.Background = Picture("Background");
        // In this scene the home button is named "Menu" and has no sprite.
        resources.Home = Button("Menu");
        resources.Pensil = Picture("Pensil");
        resources.Square = Picture("Square");
        resources.Title = Picture("Title");

        var timer = Digits(Add<LeftTimer>("LeftTimer"));
        timer.gameObject.AddComponent<AudioSource>();
        (timer.lblLtM1, timer.lblLtM2, timer.lblLtS1, timer.lblLtS2) = (Picture("Minutes1"), Picture("Minutes2"), Picture("Seconds1"), Picture("Seconds2"));
        timer.TimeLeft = Clip("TimeLeft");
        var correct = Digits(Add<TotalCorrect>("TotalCorrect"));
        (correct.lblF1, correct.lblF2) = (Picture("CorrectTens"), Picture("CorrectOnes"));
        var wrong = Digits(Add<TotalWrong>("TotalWrong"));
        (wrong.lblF1, wrong.lblF2) = (Picture("WrongTens"), Picture("WrongOnes"));

        // The background is drawn by a SpriteRenderer rather than an Image, with the scaleBG
        // script on the same object.
        var background = Obj("scaleBG");
        background.AddComponent<SpriteRenderer>().sprite = Sp("background");
        background.AddComponent<scaleBG>();
        Menu();
        Add<ExitScript>("ExitScript");
    }

    static void GameOver()
    {
        // MainMenu starts before GameoverScript sets "go", so the ad waits for the next MainMenu.
        Menu();
        Button("Menu", "home");
        // The four count labels set next are Drawn objects: each has a SpriteRenderer with no
        // sprite, not an Image.
        var over = Digits(Add<GameoverScript>("GameoverScript"));
        (over.lblC1, over.lblC2, over.lblW1, over.lblW2) = (Drawn("CorrectTens"), Drawn("CorrectOnes"), Drawn("WrongTens"), Drawn("WrongOnes"));
        Add<ExitScript>("ExitScript");
    }

    static void Settings()
    {
        // The slider ranges are 1 to 40, 11 to 50 and 1 to 5. A slider reads 0 until something
        // sets its value, because only the setter clamps.
        var values = Add<MinMaxValueScript>("MinMaxValueScript");
        (values.minValue, values.sliderMin) = (Label("MinValue"), Slider("MinSlider", 1, 40));
        (values.maxValue, values.sliderMax) = (Label("MaxValue"), Slider("MaxSlider", 11, 50));
        (values.timeDurationValue, values.sliderTimeDuration) = (Label("TimeDuration"), Slider("TDSlider", 1, 5));
        // The same three slider objects go to MakeRateAndReview here and to MainMenu below, so a
        // value set through one script is the value the others read.
        var rate = Add<MakeRateAndReview>("MakeRateAndReview");
        rate.displayRateLabel = Label("RateLabel", "Tap Rate to rate us and unlock the time").gameObject;
        (rate.MinSlider, rate.MaxSlider, rate.TDSlider) = (values.sliderMin, values.sliderMax, values.sliderTimeDuration);
        Button("Rate", "rate");
        var menu = Menu();
        (menu.MinSlider, menu.MaxSlider, menu.TDSlider) = (values.sliderMin, values.sliderMax, values.sliderTimeDuration);
        menu.UpgradeBtn = Button("UpgradeBtn", "upgrade");
        menu.text = Label("text", upgradeText).gameObject;
        Button("Menu", "home");
        Add<IAP_Manager>("IAP_Manager");
        Add<ExitScript>("ExitScript");
    }

    /// <summary>
    /// Shared by three scenes: a SetAnimation with no options to animate, then a MainMenu that the
    /// caller may fill in further.
    /// </summary>
    static MainMenu Menu()
    {
        Add<SetAnimation>("SetAnimation").mainMenuoption = new Transform[0];
        return Add<MainMenu>("MainMenu");
    }

    /// <summary>
    /// Creates and caches the sprite the first time a name is asked for; later calls return that
    /// one instance.
    /// </summary>
    static Sprite Sp(string name) => sprites.TryGetValue(name, out var sprite) ? sprite : sprites[name] = new Sprite { name = name };

    /// <summary>
    /// Unlike sprites, clips are not cached: each call makes a new clip with that name.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// With no parent the object sits at the root; with a parent, its activity follows the
    /// parent's.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        return o;
    }

    /// <summary>
    /// Each component gets its own new object, named by the argument.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => Obj(name).AddComponent<T>();

    /// <summary>
    /// A null sprite leaves the Image empty, and show then lists no sprite for it.
    /// </summary>
    static GameObject Picture(string name, string sprite = null, bool active = true, GameObject parent = null)
    {
        var o = Obj(name, parent);
        o.AddComponent<Image>().sprite = sprite is null ? null : Sp(sprite);
        o.SetActive(active);
        return o;
    }

    static GameObject Drawn(string name)
    {
        var o = Obj(name);
        o.AddComponent<SpriteRenderer>();
        return o;
    }

    /// <summary>A button with a collider of its own, one unit square, apart from every other.</summary>
    static GameObject Button(string name, string sprite = null, bool active = true)
    {
        var o = Picture(name, sprite, active);
        o.AddComponent<Collider2D>();
        // Buttons keep y at 0. The x position is the counter after the increment, so the first
        // button ever made stands at 2 and the next at 4.
        o.transform.position = new Vector3(buttons += 2, 0, 0);
        return o;
    }

    static Text Label(string name, string text = "")
    {
        var label = Obj(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Slider Slider(string name, float min, float max)
    {
        var slider = Obj(name).AddComponent<Slider>();
        (slider.minValue, slider.maxValue) = (min, max);
        return slider;
    }

    /// <summary>Links the digit sprites 0 to 9 to a script's fields sprite0 to sprite9.</summary>
    static T Digits<T>(T script)
    {
        for (int i = 0; i < 10; i++)
            typeof(T).GetField("sprite" + i).SetValue(script, Sp(i.ToString()));
        return script;
    }
}
