/*
 * Drives whole games through the example's Scene by typed clicks, then checks the cells, lit
 * lines, winner panel and scores for the 3, 4 and 6 boards, plus the Play Games sign-in and score
 * report. Play feeds a space-separated click string and requires each word to be accepted, and
 * Grid and LitLines flatten the board state into values that are easy to compare.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its coroutines and the social platform in statics, as Unity keeps one
// engine a process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    static Scene Play(string size, string clicks) {
        Scene scene = Scene.Load(size);
        foreach (string word in clicks.Split(' ')) {
            // Click is true for any known word or on-board cell, even one whose click is then
            // ignored, so a repeat click passes here and is checked through the grid.
            Assert.True(scene.Click(word));
        }
        return scene;
    }

    static string Grid(Scene scene) {
        return string.Concat(scene.TicTacToeButton.Select(cell => cell.image.sprite?.name ?? "."));
    }

    static int[] LitLines(Scene scene) {
        return Enumerable.Range(0, scene.winningLine.Length).Where(i => scene.winningLine[i].activeSelf).ToArray();
    }

    static void AssertWinner(Scene scene, string text, string xScore, string oScore) {
        Assert.True(scene.winnerPanel.activeSelf);
        Assert.Equal(text, scene.winnerText.text);
        Assert.Equal(xScore, scene.XPlayerScoresText.text);
        Assert.Equal(oScore, scene.OPlayerScoresText.text);
    }

    [Fact]
    public void ThreeByThree_XCompletingARowWins_AndTheCellsTakeNoMoreClicks() {
        // X marks 0, 1 and 2 while O marks 3 and 4, so the top row is complete and the last click
        // on 5 leaves no mark.
        Scene scene = Play("3", "x 0 3 1 4 2 5");

        Assert.Equal("XXXOO....", Grid(scene));
        Assert.Equal(new[] { 0 }, LitLines(scene));
        AssertWinner(scene, "Player X Wins!", "1", "0");
    }

    [Fact]
    public void ThreeByThree_OPickedToStartWinsOnADiagonal() {
        Scene scene = Play("3", "o 0 1 4 2 8");

        Assert.Equal(new[] { 6 }, LitLines(scene));
        AssertWinner(scene, "Player O Wins!", "0", "1");
    }

    [Fact]
    public void ThreeByThree_NineMarksWithNoLineIsADraw_AndALineOnTheNinthIsAWin() {
        // X holds 0, 2, 3, 7 and 8 and O holds 1, 4, 5 and 6, with no line between them; swapping
        // the last two clicks gives X 0, 3 and 6 instead.
        Scene draw = Play("3", "x 0 1 2 4 3 5 7 6 8");
        Assert.Empty(LitLines(draw));
        AssertWinner(draw, "Draw", "0", "0");

        Scene win = Play("3", "x 0 1 2 4 3 5 7 8 6");
        Assert.Equal(new[] { 3 }, LitLines(win));
        AssertWinner(win, "Player X Wins!", "1", "0");
    }

    [Fact]
    public void ThreeByThree_AMarkedCellTakesNoSecondClick() {
        // The second click on 0 adds nothing, so the next mark, O, lands on 1.
        Scene scene = Play("3", "x 0 0 1");

        Assert.Equal("XO.......", Grid(scene));
    }

    [Fact]
    public void FourByFour_AColumnOfFourWins_AndTheCellsTakeNoMoreClicks() {
        // X takes column 1 (cells 1, 5, 9 and 13).
        Scene scene = Play("4", "x 1 0 5 2 9 3 13");
        Assert.Equal(new[] { 5 }, LitLines(scene));
        AssertWinner(scene, "Player X Wins!", "1", "0");

        scene.Click("4");
        Assert.Null(scene.TicTacToeButton[4].image.sprite);
    }

    [Fact]
    public void FourByFour_SixteenMarksWithNoLineIsADraw() {
        Scene scene = Play("4", "x 0 2 1 3 6 4 7 5 8 10 9 11 14 12 15 13");

        Assert.Equal("XXOOOOXXXXOOOOXX", Grid(scene));
        Assert.Empty(LitLines(scene));
        AssertWinner(scene, "Draw", "0", "0");
    }

    [Fact]
    public void SixBySix_AnAntiDiagonalWins_AndTheCellsTakeNoMoreClicks() {
        // X takes 4, 9, 14 and 19, each one row down and one column left.
        Scene scene = Play("6", "x 4 0 9 1 14 2 19");
        Assert.Equal(new[] { 46 }, LitLines(scene));
        AssertWinner(scene, "Player X Wins!", "1", "0");

        scene.Click("30");
        Assert.Null(scene.TicTacToeButton[30].image.sprite);
    }

    [Theory]
    [InlineData("3", "x 0 3 1 4 2")]
    [InlineData("4", "x 1 0 5 2 9 3 13")]
    [InlineData("6", "x 4 0 9 1 14 2 19")]
    public void Rematch_ClearsTheBoardAndKeepsTheScores(string size, string win) {
        Scene scene = Play(size, win);

        scene.Click("rematch");

        Assert.All(scene.TicTacToeButton, cell => Assert.Null(cell.image.sprite));
        Assert.Empty(LitLines(scene));
        Assert.False(scene.winnerPanel.activeSelf);
        Assert.True(scene.chooseSide.activeSelf);
        Assert.Equal("1", scene.XPlayerScoresText.text);
        // After a rematch the side picker is offered again, so picking o makes the first mark an
        // O.
        scene.Click("o");
        scene.Click("0");
        Assert.Equal("O", scene.TicTacToeButton[0].image.sprite.name);
    }

    [Fact]
    public void PlayGames_StartSignsInOnce() {
        Scene scene = Scene.Load("3");
        Assert.True(Social.localUser.authenticated);
        Assert.True(scene.gpg.BtnGPG.interactable);

        // The button is switched off by hand, so a second Login with the user already signed in
        // can be seen not to turn it back on.
        scene.gpg.BtnGPG.interactable = false;
        scene.gpg.Login();
        Assert.False(scene.gpg.BtnGPG.interactable);
    }

    [Fact]
    public void PlayGames_ReportsTheStoredHighScore() {
        Scene scene = Scene.Load("4");
        try {
            File.WriteAllText("PlayerPrefs.txt", "Hiscore=42\n");
            scene.Click("leaderboard");
            // This file has no Hiscore line, and the stub's GetInt gives 0 for a key it can't
            // find, hence the expected 42 then 0.
            File.WriteAllText("PlayerPrefs.txt", "Other=7\n");
            scene.Click("leaderboard");
        } finally {
            // Deleted even on failure, since the stub reads the file from the working folder and
            // every later test would see it.
            File.Delete("PlayerPrefs.txt");
        }

        var platform = (PlayGamesPlatform)Social.Active;
        Assert.Equal(new long[] { 42, 0 }, platform.leaderboards[scene.gpg.leaderboardID]);
    }
}
