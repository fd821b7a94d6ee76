using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void BackLoadsTitleThroughTheFade()
    {
        Build.With<Scene>("Back").ToBack();
        Run(0.2f);
        Assert.Equal("", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("Title", Application.loadedLevelName);
        Run(0.4f);
        Assert.Equal(0, App.Get<FadeScene>().cover);
    }
}
