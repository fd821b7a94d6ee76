using System.Collections.Generic;
using Xunit;

public class RoundTests
{
    [Fact]
    public void OneRoundGoesFromLogoBackToTitle()
    {
        var lines = new List<string>();
        Round.Play(lines.Add);
        string log = string.Join("\n", lines);
        foreach (string sound in new[] { "train_come", "brake-squeel", "index_1", "index_toy_steam_train", "cartoon-click-button",
                     "train-locomotive", "click_touch_cartoon", "train_loop", "train_arrival", "cheers" })
            Assert.Contains("sound " + sound, log);
        Assert.EndsWith("scene Title", lines.FindLast(l => l.Contains("scene")));
    }
}
