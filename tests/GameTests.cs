/*
 * Plays the whole game through Game.Run, which takes a text command such as a button name or "drop
 * x y" and returns a text dump of the screen's buttons, toggles, texts and images. The tests check
 * that dump, the console log captured from sounds, ads and links, and the positions and sizes of
 * scene objects. Each test starts from a closed host with no saved PlayerPrefs file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each job, driven through the start's own commands.
public class GameTests {
    readonly StringWriter output = new StringWriter();
    Game game;

    /// <summary>
    /// Deletes the stub's PlayerPrefs file, so the high score and the sound setting saved by an
    /// earlier test do not carry over.
    /// </summary>
    public GameTests() {
        Host.Close();
        File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
        Console.SetOut(output);
        game = new Game();
    }

    string Printed => output.ToString();

    /// <summary>
    /// Reads the sprite name after "name=" in the dump; when it is absent, Groups[1].Value is an
    /// empty string, which is what the NotEmpty checks catch.
    /// </summary>
    static string Image(string screen, string name) => Regex.Match(screen, name + "=(sum_\\d\\d)").Groups[1].Value;

    /// <summary>
    /// The width of the axis-aligned bounds: the SpriteRenderer stub takes w·|cos|+h·|sin|, so the
    /// 1.6 by 1.2 sprite is 1.6 wide at 0 degrees and 1.2 wide at 90 degrees.
    /// </summary>
    Vector3 HeldSize => game.Held().GetComponentInChildren<SpriteRenderer>().bounds.size;

    [Fact]
    public void LaunchShowsTheTitleWithBannerSignInAndSound() {
        Assert.StartsWith("buttons: play review\ntoggles: sound\n", game.Screen());
        Assert.Matches(@"\[ad\] smart banner at Bottom \(.*\) shown", Printed);
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PlaySpawnsAPieceAtTheTopAndRequestsAds() {
        var screen = game.Run("play");

        Assert.StartsWith("buttons: rotate finish back share Left Right\n", screen);
        Assert.NotEmpty(Image(screen, "next1"));
        Assert.NotEmpty(Image(screen, "next2"));
        Assert.Equal(0, game.Held().transform.position.x, 3);
        Assert.Equal(7.41, game.Held().transform.position.y, 3);
        Assert.Contains("インタースティシャルロード開始", Printed);
        Assert.Contains("レクタングルロード開始", Printed);
        Assert.Contains("リワードロード開始", Printed);
    }

    [Fact]
    public void DropSettlesThePieceAndBringsTheNext() {
        var next2 = Image(game.Run("play"), "next2");
        // Screen x 360 is half of the stub's 720-pixel width, so ScreenToWorldPoint gives
        // (360/720·2−1)·w = 0 and the drop lands right under the camera.
        var screen = game.Run("drop 360 900");

        Assert.Contains("score=1.2m height=1.2m", screen);
        Assert.Contains("[sound] OnSumo", Printed);
        // The preview queue moves up one place: the former second preview becomes the first.
        Assert.Equal(next2, Image(screen, "next1"));
        Assert.Equal(2, game.main.sumoContainer.transform.childCount);
        Assert.NotNull(game.Held());
        Assert.Equal(3.71, Camera.main.transform.position.y, 3);
        Assert.Equal(5.3, Camera.main.orthographicSize, 3);
        Assert.Equal(10.6, game.main.hitArea.GetComponent<BoxCollider2D>().size.x, 3);
    }

    [Fact]
    public void RotateLeftAndRightTurnTheHeldPiece() {
        game.Run("play");
        Assert.Equal(1.6, HeldSize.x, 3);
        game.Run("rotate");
        // Each later command flips the width between 1.6 and 1.2, so each one turns the piece by
        // an odd multiple of 90 degrees.
        Assert.Equal(1.2, HeldSize.x, 3);
        game.Run("left");
        Assert.Equal(1.6, HeldSize.x, 3);
        game.Run("right");
        Assert.Equal(1.2, HeldSize.x, 3);
    }

    [Fact]
    public void ALostPieceOffersOneContinueWithAWatchedVideo() {
        game.Run("play");
        // At x 20 the factor is 20/720·2−1 ≈ −0.94, so the drop lands near the left edge, the
        // piece is lost, and the continue popup appears.
        Assert.StartsWith("buttons: share yes no\n", game.Run("drop 20 900"));
        Assert.Contains("[sound] Scream", Printed);
        Assert.StartsWith("buttons: rotate finish back share Left Right\n", game.Run("yes"));

        // The second loss of the round goes to the result, even with a video loaded again.
        BaseManager<AdMob>.Instance.RequestReward();
        Assert.StartsWith("buttons: review return again share leaderboard\n", game.Run("drop 20 900"));
    }

    [Fact]
    public void ALossEndsOnTheResultWithoutAWatchedVideo() {
        game.Run("play");
        game.Run("drop 20 900");
        Assert.StartsWith("buttons: review return again", game.Run("no"));

        game.Run("again");
        // A video closed before its end does not earn the continue, so "yes" still leads to the
        // result.
        AdService.closeVideoEarly = true;
        game.Run("drop 20 900");
        Assert.StartsWith("buttons: review return again", game.Run("yes"));

        // No video loaded: no popup.
        AdService.failLoads = true;
        game.Run("again");
        Assert.StartsWith("buttons: review return again", game.Run("drop 20 900"));
    }

    [Fact]
    public void FinishScoresThePlacedPiecesAndKeepsTheHighScore() {
        game.Run("play");
        game.Run("drop 360 900");
        game.Run("drop 360 900");
        var screen = game.Run("finish");

        // The high score equals the first result, and the height is two pieces of 1.2m each.
        Assert.Contains("texts: resultScore=4 highScore=4 rank=1 count=2 resultHeight=2.4m", screen);

        // The high score only rises.
        game.Run("again");
        // The round with no pieces scores 0, while the high score read back from PlayerPrefs stays
        // at 4.
        Assert.Contains("resultScore=0 highScore=4", game.Run("finish"));
    }

    [Fact]
    public void ResultLeadsToTitleNewRoundOrLeaderboard() {
        game.Run("play");
        game.Run("finish");
        game.Run("leaderboard");
        Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID AllTime: best 0", Printed);

        // Clears the captured log so the next match sees only what "again" prints: the rectangle
        // is hidden before the game scene starts.
        output.GetStringBuilder().Clear();
        Assert.StartsWith("buttons: rotate finish back share Left Right\n", game.Run("again"));
        Assert.Matches(@"\[ad\] medium rectangle at Top \(.*\) hidden\nゲームシーン開始", Printed);

        game.Run("finish");
        Assert.StartsWith("buttons: play review\n", game.Run("return"));
    }

    [Fact]
    public void BackReturnsToTheTitle() {
        game.Run("play");
        Assert.StartsWith("buttons: play review\n", game.Run("back"));
        Assert.Equal(0, game.main.sumoContainer.transform.childCount);
        // Run refuses a command whose control is not on the current screen and reports that
        // instead.
        Assert.Equal("drop is not on screen", game.Run("drop 360 900"));
    }

    [Fact]
    public void ShareWritesTheImageAndSharesIt() {
        game.Run("play");
        game.Run("share");

        var png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "image.png"));
        // These are the first four bytes of the PNG signature, which the stub's real
        // StbImageWriteSharp encoder writes.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
        Assert.Contains($"image {png.Length} bytes", Printed);
    }

    [Fact]
    public void ReviewOpensTheStorePage() {
        game.Run("review");
        Assert.Contains("[open] https://play.google.com/store/apps/details?id=", Printed);
    }

    [Fact]
    public void SoundSettingHoldsAfterARelaunch() {
        game.Run("sound");
        Assert.Equal(0, AudioListener.volume);

        // Closing the host and building a new Game stands for a relaunch; the PlayerPrefs file
        // survives, because only the test constructor deletes it.
        Host.Close();
        game = new Game();
        Assert.Equal(0, AudioListener.volume);
        // The sound toggle is restored on together with the muted volume, so the new Game must
        // read both from the saved file.
        Assert.True(UnityEngine.Object.FindObjectsOfType<Toggle>()[0].isOn);
        game.Run("sound");
        Assert.Equal(1, AudioListener.volume);
    }
}
