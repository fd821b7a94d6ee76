/*
 * Plays one whole round through Round.Play and pairs every line it logs with the looping clips
 * then playing under App.MgrAudio. It then asserts that each expected sound was logged, that the
 * last scene line names Title, and which loop was running at chosen lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void OneRoundGoesFromLogoBackToTitle()
    {
        var lines = new List<string>();
        var loops = new List<string>();
        Round.Play(line =>
        {
            lines.Add(line);
            loops.Add(string.Join(" ", App.MgrAudio.GetComponentsInChildren<AudioSource>().Where(s => s.loop && s.isPlaying).Select(s => s.clip.name)));
        });
        string log = string.Join("\n", lines);
        foreach (string sound in new[] { "train_come", "brake-squeel", "index_1", "index_toy_steam_train", "cartoon-click-button",
                     "train-locomotive", "click_touch_cartoon", "train_loop", "train_arrival", "cheers" })
            Assert.Contains("sound " + sound, log);
        Assert.EndsWith("scene Title", lines.FindLast(l => l.Contains("scene")));
        // Returns the loops recorded for the first line ending with the given text; both lists
        // grow together in the callback, so their indices match.
        string LoopingAt(string line) => loops[lines.FindIndex(l => l.EndsWith(line))];
        Assert.Equal("sohappy_loop4", LoopingAt("click Map1"));
        Assert.Equal("game_sohappy_loop", LoopingAt("sound game_sohappy_loop"));
        Assert.Equal("", loops.Last());
    }
}
