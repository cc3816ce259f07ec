/*
 * Checks smaller scene features one at a time: the AI character reaching and holding its target,
 * screenshots written to the working folder, the bound tooltip's text, position and visibility,
 * and the components an accordion brings along.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class ExtrasTests
{
    [Fact]
    public void TheAICharacterStopsAtItsTargetAndStandsWithoutOne()
    {
        var scene = new Scene();
        Engine.Run(4);
        Vector3 reached = scene.ai.transform.position;
        Assert.True((scene.aiTarget.transform.position - reached).magnitude <= 0.5f);
        Engine.Run(Time.deltaTime);
        // One more step must not move it: once within 0.5 of the target the character stays still.
        Assert.Equal(reached, scene.ai.transform.position);

        scene.ai.transform.position = new Vector3(30, 0, 0);
        // With no target the character should stand, so a spot far from everything stays exactly
        // as set.
        scene.ai.GetComponent<AICharacterControl>().SetTarget(null);
        Engine.Run(1);
        Assert.Equal(new Vector3(30, 0, 0), scene.ai.transform.position);
    }

    [Fact]
    public void TwoPressesWriteTwoScreenshotsAndLogTheOneSaved()
    {
        new Scene();
        // A new temporary folder as working directory, so numbering starts at Screenshot_0 and
        // earlier runs leave no files behind.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        var log = new StringWriter();
        Console.SetOut(log);
        for (int i = 0; i < 2; i++, Engine.Run(0.1f))
            Engine.Press(KeyCode.Backslash);

        Assert.True(File.Exists("Screenshot_0.png"));
        Assert.True(File.Exists("Screenshot_1.png"));
        Assert.EndsWith("Screenshot saved: Screenshot_1.png", log.ToString().Trim());
    }

    [Fact]
    public void TheTooltipShowsItsTextAtThePositionPlusItsOffsetAndHides()
    {
        var scene = new Scene();
        UnityEngine.UI.Extensions.BoundTooltipItem.Instance.ShowTooltip("Door", new Vector3(2, 0, 3));
        Assert.Equal("Door", scene.tooltip.GetComponentInChildren<Text>().text);
        Assert.Equal(new Vector3(2, 1, 3), scene.tooltip.transform.position);
        Assert.True(scene.tooltip.IsActive);

        scene.tooltip.HideTooltip();
        Assert.False(scene.tooltip.IsActive);
    }

    [Fact]
    public void TheAccordionBringsItsThreeComponents()
    {
        var scene = new Scene();
        Assert.NotNull(scene.accordion.GetComponent<VerticalLayoutGroup>());
        Assert.NotNull(scene.accordion.GetComponent<ContentSizeFitter>());
        Assert.NotNull(scene.accordion.GetComponent<ToggleGroup>());
    }
}
