using System.Linq;
using UnityEngine;
using Xunit;

public class GadgetTests : GameTest
{
    [Fact]
    public void CloudDriftsRightAndWraps()
    {
        CloudMove cloud = Build.With<CloudMove>("Cloud");
        Run(1);
        Assert.InRange(cloud.transform.localPosition.x, 0.28f, 0.31f);
        cloud.transform.localPosition = new Vector3(20, 1, 0);
        Run(0.02f);
        Assert.Equal(-20, cloud.transform.localPosition.x);
    }

    [Fact]
    public void BackgroundMovesOnlyForThePlayer()
    {
        BackGroundTurns back = Build.With<BackGroundTurns>("Back");
        back.m_Trigger = Build.Trigger("BackTrigger");
        GameObject other = Build.Trigger("Other", tag: "TrainBox"), player = Build.Trigger("Player", tag: "Player");
        Run(0.04f);
        Enter(other, back.m_Trigger);
        Assert.Equal(0, back.transform.position.x);
        Enter(player, back.m_Trigger);
        Assert.Equal(70.4f, back.transform.position.x, 3);
    }
}
