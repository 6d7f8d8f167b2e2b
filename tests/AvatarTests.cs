/*
 * Checks how the avatar view, reached through AvatarScene, assembles its four pieces from ids.
 * Each test sets the title, avatar, background and front ids, runs the engine for 0.1 seconds so
 * pending loads can finish, then reads the pieces back from the view. The tests expect the avatar
 * to be placed under the view and the other pieces at the avatar's positions. They also expect an
 * id of the wrong kind or an unknown id to fall back or remove the piece, and a repeated id to
 * leave the loaded piece in place.
 */
using UnityEngine;
using Xunit;

public class AvatarTests
{
    [Fact]
    public void TheFourPiecesArePlacedByTheAvatarAndTheTitleIsToldTheIds()
    {
        AvatarScene scene = new AvatarScene();
        scene.view.SetTitle("t002");
        scene.view.SetAvator("a002");
        scene.view.SetBackground("b002");
        scene.view.SetFront("f002");
        Engine.Run(0.1f);
        CAvatorBehavior avator = scene.view.Avator;
        Assert.Equal("a002(Clone)", avator.name);
        Assert.Same(scene.view.transform, avator.transform.parent);
        Assert.Equal(Vector3.zero, avator.transform.localPosition);
        Assert.Equal(avator.TitlePos, scene.view.Title.transform.localPosition);
        Assert.Equal(avator.BackgroundPos, scene.view.Background.transform.localPosition);
        // The front sits at the background's position with z negated, so for a background at z 2
        // the front sits at z -2.
        Assert.Equal(new Vector3(avator.BackgroundPos.x, avator.BackgroundPos.y, -avator.BackgroundPos.z), scene.view.Front.transform.localPosition);
        CAvatorParts parts = scene.view.Title.GetComponent<CAvatorParts>();
        // The title's CAvatorParts is expected to hold all four ids, even though each was set
        // through a different call.
        Assert.Equal(new[] { "a002", "t002", "f002", "b002" }, new[] { parts.avatorId, parts.titleId, parts.frontId, parts.backgroundId });
    }

    [Fact]
    public void UnknownOrWrongTypeIdsFallBackOrRemoveThePiece()
    {
        AvatarScene scene = new AvatarScene();
        // "t001" is a title id, so as an avatar it is expected to fall back to a001 rather than
        // leave the view without an avatar.
        scene.view.SetAvator("t001");
        scene.view.SetTitle("t001");
        scene.view.SetBackground("b001");
        scene.view.SetFront("f001");
        Engine.Run(0.1f);
        Assert.Equal("a001(Clone)", scene.view.Avator.name);
        // A title given an avatar id, an unknown background id and an empty front id should each
        // remove their piece, leaving only the avatar's one SpriteRenderer.
        scene.view.SetTitle("a002");
        scene.view.SetBackground("nosuch");
        scene.view.SetFront("");
        Engine.Run(0.1f);
        Assert.Null(scene.view.Title);
        Assert.Null(scene.view.Background);
        Assert.Null(scene.view.Front);
        Assert.Single(scene.view.GetComponentsInChildren<SpriteRenderer>());
    }

    [Fact]
    public void TheSameIdTwiceLoadsNothing()
    {
        AvatarScene scene = new AvatarScene();
        scene.view.SetAvator("a002");
        scene.view.SetBackground("b001");
        Engine.Run(0.1f);
        CAvatorBehavior avator = scene.view.Avator;
        GameObject background = scene.view.Background;
        // Setting the same ids again must not reload anything: the same avatar and background
        // objects remain, with just their two renderers.
        scene.view.SetAvator("a002");
        scene.view.SetBackground("b001");
        Engine.Run(0.1f);
        Assert.Same(avator, scene.view.Avator);
        Assert.Same(background, scene.view.Background);
        Assert.Equal(2, scene.view.GetComponentsInChildren<SpriteRenderer>().Length);
    }

    [Fact]
    public void APieceClearedWhileItLoadsStaysCleared()
    {
        AvatarScene scene = new AvatarScene();
        scene.view.SetTitle("t001");
        // Each piece is cleared before the engine runs, so a load already requested must not bring
        // the piece back when it completes.
        scene.view.SetTitle("");
        scene.view.SetBackground("b001");
        scene.view.SetBackground(null);
        scene.view.SetFront("f001");
        scene.view.SetFront("");
        Engine.Run(0.1f);
        Assert.Null(scene.view.Title);
        Assert.Null(scene.view.Background);
        Assert.Null(scene.view.Front);
    }
}
