/*
 * Plays rounds through taps and waits, and reads the question, the answer slots, the counters and
 * the timer from the sprites that show prints. Question and Answer rebuild the shown question and
 * its result. A test can then type the right answer, or with Wrong an answer that differs only in
 * its last digit. Between questions a test waits 1.3 seconds, by which time the next question is
 * up. A round lasts 60 seconds unless settings change it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    /// <summary>Reads the question from the labels' sprites; a hidden tens digit reads as none.</summary>
    internal static (int first, string sign, int second) Question(Dictionary<string, string> screen)
    {
        // Tens "sprite 1" and ones "sprite 2" give "12", which parses to 12; with no tens label
        // the number is the ones digit alone.
        int Number(string label) =>
            int.Parse((screen.TryGetValue(label + "TensLabel", out var tens) ? tens[7..] : "") + screen[label + "OnesLabel"][7..]);
        return (Number("FirstNumber"), screen["OperatorLabel"][7..], Number("SecondNumber"));
    }

    static int Answer(Dictionary<string, string> screen)
    {
        var (first, sign, second) = Question(screen);
        // Any sign other than +, - and * divides, using integer division; division questions come
        // out exact, so nothing is cut off.
        return sign switch { "+" => first + second, "-" => first - second, "*" => first * second, _ => first / second };
    }

    /// <summary>
    /// One tap per character: "12" taps N1 and then N2, and the output of all the taps comes back
    /// as one string.
    /// </summary>
    static string Type(Game game, string digits) => game.Run(digits.Select(d => "tap N" + d).ToArray());

    /// <summary>
    /// Keeps every digit but the last and raises the last one by one, wrapping 9 to 0: 12 gives
    /// "13", 9 gives "0", 0 gives "1". The length is unchanged, so it fills the same slots as the
    /// right answer.
    /// </summary>
    static string Wrong(int answer) => answer.ToString()[..^1] + (answer % 10 + 1) % 10;

    [Fact]
    public void EachOperatorAsksItsKindOfQuestion()
    {
        using var game = new Game().Home();
        foreach (var (button, sign) in new[] { ("PlusUp", "+"), ("MinusUp", "-"), ("MulUp", "*"), ("DivUp", "/") })
        {
            game.Run("tap " + button);
            // Eight questions per operator, each answered right; then Menu goes back home before
            // the next operator.
            for (int question = 0; question < 8; question++)
            {
                var screen = game.Screen();
                var (first, shown, second) = Question(screen);
                Assert.Equal(sign, shown);
                Assert.InRange(first, 1, 10);
                Assert.InRange(second, 1, 10);
                // A one-digit operand has no tens label instead of one that shows 0;
                // GetValueOrDefault gives null for the missing label.
                Assert.DoesNotContain("sprite 0", new[] { "FirstNumberTensLabel", "SecondNumberTensLabel" }.Select(l => screen.GetValueOrDefault(l)));
                int answer = Answer(screen);
                Assert.InRange(answer, 0, 98);
                if (sign == "/")
                    Assert.Equal(0, first % second);
                Assert.Equal("sprite ?", screen["AnswerTensLabel"]);
                // The tens slot always starts as "?", while the ones slot exists only for a
                // two-digit answer: an answer of 7 shows one slot, an answer of 12 shows two.
                Assert.Equal(answer > 9 ? "sprite ?" : null, screen.GetValueOrDefault("AnswerOnesLabel"));
                Assert.Contains("sound Correct", Type(game, answer.ToString()));
                game.Run("wait 1.3");
            }
            game.Run("tap Menu");
        }
    }

    [Fact]
    public void OperatorPicksItsPicturesAndTheBackgroundFillsTheView()
    {
        using var game = new Game().Home();
        // Folder and file names such as Substraction, Pensil and Sqaure are matched exactly as the
        // textures are named.
        foreach (var (button, folder) in new[] { ("PlusUp", "Addition"), ("MinusUp", "Substraction"), ("MulUp", "Multiplication"), ("DivUp", "Division") })
        {
            game.Run("tap " + button);
            var screen = game.Screen();
            Assert.Equal($"sprite Textures/{folder}/Background", screen["Background"]);
            Assert.Equal($"sprite Textures/{folder}/Home, button", screen["Menu"]);
            Assert.Equal($"sprite Textures/{folder}/Pensil", screen["Pensil"]);
            Assert.Equal($"sprite Textures/{folder}/Sqaure", screen["Square"]);
            Assert.Equal($"sprite Textures/{folder}/Title", screen["Title"]);
            Assert.Equal($"sprite Textures/{folder}/Number/7, button", screen["N7"]);
            game.Run("tap Menu");
        }
        game.Run("tap PlusUp");
        // The background is scaled to the screen's width and height.
        Assert.Equal($"sprite background, scale {Screen.width} {Screen.height}", game.Screen()["scaleBG"]);
    }

    [Fact]
    public void NumberButtonsFillTheSlotsLeftToRight()
    {
        using var game = new Game().Home();
        game.Run("tap MulUp");
        // Both factors are at least 1, so tapping 0 answers a one-digit product wrongly. Repeating
        // this until the product has two digits gives a question with both slots.
        while (Answer(game.Screen()) < 10)
            game.Run("tap N0", "wait 1.3");
        var digits = Answer(game.Screen()).ToString();
        // The first digit animates its button, goes into QAnsware and the tens slot, and leaves
        // the ones slot at "?".
        Assert.Contains("animate N" + digits[0], Type(game, digits[..1]));
        Assert.Equal(digits[..1], Plus.QAnsware);
        Assert.Equal("sprite " + digits[0], game.Screen()["AnswerTensLabel"]);
        Assert.Equal("sprite ?", game.Screen()["AnswerOnesLabel"]);
        // The second digit completes QAnsware and fills the ones slot.
        Type(game, digits[1..]);
        Assert.Equal(digits, Plus.QAnsware);
        Assert.Equal("sprite " + digits[1], game.Screen()["AnswerOnesLabel"]);

        game.Run("wait 1.3");
        var answer = Answer(game.Screen()).ToString();
        foreach (var digit in answer)
            game.Run("press Answare.OnNumberClick " + digit);
        Assert.Equal(answer, Plus.QAnsware);
        Assert.Equal("sprite 2", game.Screen()["CorrectOnes"]);
    }

    [Fact]
    public void RightAndWrongAnswersAreCountedThenANewQuestionComes()
    {
        using var game = new Game().Home();
        game.Run("tap PlusUp");
        Assert.Contains("sound Correct", Type(game, Answer(game.Screen()).ToString()));
        var screen = game.Screen();
        // Each counter is two sprites, tens and ones, so one right answer shows 0 and 1.
        Assert.Equal(("sprite 0", "sprite 1"), (screen["CorrectTens"], screen["CorrectOnes"]));
        Assert.Equal(("sprite 0", "sprite 0"), (screen["WrongTens"], screen["WrongOnes"]));
        // The answer is still on show at 1.2 s; by 1.3 s a new question has reset the slot to "?"
        // and emptied QAnsware.
        game.Run("wait 1.2");
        Assert.NotEqual("sprite ?", game.Screen()["AnswerTensLabel"]);
        game.Run("wait 0.1");
        Assert.Equal("sprite ?", game.Screen()["AnswerTensLabel"]);
        Assert.Equal("", Plus.QAnsware);

        // A wrong answer raises only the wrong count; the right count stays at 1.
        Assert.Contains("sound Wrong", Type(game, Wrong(Answer(game.Screen()))));
        screen = game.Screen();
        Assert.Equal(("sprite 0", "sprite 1"), (screen["CorrectTens"], screen["CorrectOnes"]));
        Assert.Equal(("sprite 0", "sprite 1"), (screen["WrongTens"], screen["WrongOnes"]));
    }

    [Fact]
    public void CountdownTicksWarnsThenEndsTheRound()
    {
        using var game = new Game().Home();
        game.Run("tap PlusUp", "wait 15");
        var screen = game.Screen();
        // The four timer digits read minutes and then seconds, so 15 s into a 60 s round they give
        // 0045.
        Assert.Equal("0045", string.Concat(new[] { "Minutes1", "Minutes2", "Seconds1", "Seconds2" }.Select(l => screen[l][7..])));
        Assert.DoesNotContain("sound TimeLeft", game.Run("wait 41"));
        // No warning sounds up to 56 s; in the next 3.9 s, up to 59.9 s, the TimeLeft sound plays
        // three times.
        Assert.Equal(3, game.Run("wait 3.9").Split("sound TimeLeft").Length - 1);
        // At 59.9 s the round is still up; by 60.1 s the game-over dialog has replaced it.
        Assert.Equal("PlusDlg", game.Screen()["scene"]);
        game.Run("wait 0.2");
        Assert.Equal("GameOverDlg", game.Screen()["scene"]);
    }

    [Fact]
    public void GameOverShowsTheTotalsThenANewRoundStartsFull()
    {
        using var game = new Game().Home();
        game.Run("tap DivUp");
        Type(game, Answer(game.Screen()).ToString());
        game.Run("wait 1.3");
        Type(game, Wrong(Answer(game.Screen())));
        game.Run("wait 1.3");
        Type(game, Wrong(Answer(game.Screen())));
        // One right answer and two wrong ones, then 60 s more, which runs well past the end of the
        // round.
        game.Run("wait 60");
        var screen = game.Screen();
        Assert.Equal("GameOverDlg", screen["scene"]);
        Assert.Equal(("sprite 0", "sprite 1"), (screen["CorrectTens"], screen["CorrectOnes"]));
        Assert.Equal(("sprite 0", "sprite 2"), (screen["WrongTens"], screen["WrongOnes"]));
        // The game-over screen still shows 1 right and 2 wrong, although the static totals are
        // already back at 0.
        Assert.Equal((0, 0), (TotalCorrect.totalCorrectCount, TotalWrong.totalWrongCount));
        // Game over sets go to 1; the next home screen shows an interstitial and clears it, as
        // AdTests checks.
        Assert.Equal(1, PlayerPrefs.GetInt("go", 0));

        game.Run("tap Menu");
        Assert.Equal("HomeDlg", game.Screen()["scene"]);
        game.Run("tap PlusUp", "wait 1");
        screen = game.Screen();
        // One second into the new round the seconds read 59, so the clock starts full again.
        Assert.Equal(("sprite 5", "sprite 9"), (screen["Seconds1"], screen["Seconds2"]));
    }
}
