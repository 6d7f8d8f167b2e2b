/*
 * Drives a loading overlay through two fade-in and fade-out cycles on the Engine clock. It checks
 * how often each callback fires, whether the overlay is visible, and which background sprite and
 * alpha it ends with.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoadingTests
{
    [Fact]
    public void FadeInThenFadeOutCallsBackOnceAndHidesWithTheDefaultBackground()
    {
        LoadingScene scene = new LoadingScene();
        // The background chosen before the fade-in stays up while loading. Fading out puts the
        // default sprite back.
        scene.loading.setBackground(scene.secondBackground);
        scene.FadeIn();
        Engine.Run(1f);
        Assert.Equal(1f, scene.background.color.a);
        Assert.Equal(1, scene.fadeInCalls);
        Assert.Same(scene.secondBackground, scene.background.sprite);

        scene.FadeOut();
        Engine.Run(1f);
        Assert.Equal(1, scene.fadeOutCalls);
        Assert.Equal(1, scene.fadeInCalls);
        Assert.False(scene.loading.gameObject.activeSelf);
        Assert.Same(scene.defaultBackground, scene.background.sprite);
        Assert.Equal(0f, scene.background.color.a);

        scene.FadeIn();
        // The second cycle gives each fade only 0.75 seconds at a 1/30 step, and each fade must
        // still finish and fire its callback once.
        Engine.Run(0.75f, 1f / 30f);
        scene.FadeOut();
        Engine.Run(0.75f, 1f / 30f);
        Assert.Equal(2, scene.fadeInCalls);
        Assert.Equal(2, scene.fadeOutCalls);
        Assert.False(scene.loading.gameObject.activeSelf);
    }
}
