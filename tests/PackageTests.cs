/*
 * Opens and closes the detail view of shop packages by pressing their buttons and running the
 * Engine clock. It checks the scroller position and lock, which buttons show, and where the
 * preview players sit. It also checks that a second detail request is refused while one is open,
 * that previews and background music switch over, and how icon spacing and the scroll limit follow
 * the package list.
 */
using UnityEngine;
using Xunit;

public class PackageTests
{
    [Fact]
    public void DetailPushesTheRowUpAndExpandsItAndBackCollapsesIt()
    {
        PackageScene scene = new PackageScene();
        Engine.Step();
        scene.Press(scene.Buttons(1).detailButtonHolder);
        Engine.Run(1f);
        // Opening row 1's detail moves the scroller to 316 and locks scrolling. Its first player
        // drops to y = -200 and goes back to 0 when the detail closes.
        Assert.Equal(316, scene.scroller.transform.localPosition.y);
        Assert.False(scene.scroller.scrollable);
        Assert.True(scene.Buttons(1).detailButtonBackHolder.gameObject.activeSelf);
        Assert.Equal(-200, scene.Players(1)[0].transform.localPosition.y);

        scene.Press(scene.Buttons(1).detailButtonBackHolder);
        Engine.Run(1f);
        Assert.True(scene.scroller.scrollable);
        Assert.True(scene.Buttons(1).detailButtonHolder.gameObject.activeSelf);
        Assert.False(scene.Buttons(1).detailButtonBackHolder.gameObject.activeSelf);
        Assert.Equal(0, scene.Players(1)[0].transform.localPosition.y);
    }

    [Fact]
    public void ASecondDetailPressWhileOpenIsRefused()
    {
        PackageScene scene = new PackageScene();
        Engine.Step();
        Assert.Equal(0, scene.page.PlayDetailAnimation("pack1"));
        Engine.Run(1f);
        // A second request while a detail is open returns -1 and logs a warning instead of
        // opening.
        Assert.Equal(-1, scene.page.PlayDetailAnimation("pack2"));
        Assert.Contains(Engine.log, l => l.StartsWith("Warning: package page still in detail mode"));
        Engine.Run(1f);
        // The refused pack2 request never moves the scroller, which still reads 0 after another
        // second.
        Assert.Equal(0, scene.scroller.transform.localPosition.y);
    }

    [Fact]
    public void PreviewsKeepPlayingOnlyWhenTheDetailedPackagesOwnSongPlays()
    {
        PackageScene scene = new PackageScene();
        Engine.Step();
        // A preview started in package 0 keeps playing when package 0's own detail opens, and the
        // background music stays off.
        Engine.Click(scene.Players(0)[2].gameObject);
        scene.Press(scene.Buttons(0).detailButtonHolder);
        Assert.True(scene.Players(0)[2].AudioSource.isPlaying);
        Assert.False(scene.audio.BGM.isPlaying);
        Engine.Run(1f);
        scene.Press(scene.Buttons(0).detailButtonBackHolder);
        Engine.Run(1f);

        // Opening another package's detail stops that preview and restarts the background music.
        scene.Press(scene.Buttons(1).detailButtonHolder);
        Assert.False(scene.Players(0)[2].AudioSource.isPlaying);
        Assert.True(scene.audio.BGM.isPlaying);
    }

    [Fact]
    public void IconsStand220ApartAndTheScrollLimitFollowsThePackageCount()
    {
        PackageScene scene = new PackageScene();
        Engine.Step();
        for (int i = 0; i < 4; i++)
            Assert.Equal(new Vector3(149 + i * 220, 0, -5), scene.Players(0)[i].transform.localPosition);
        Assert.Equal(2, scene.Players(1).Length);
        Assert.Equal(-C4_ShopUI_Utility.GetWorldHeight(2), scene.scroller.lowerLimit);
        // Replacing the package list with three entries and stepping once recomputes the limit to
        // 326, the same value the music page gives for three rows.
        scene.page.concreteBuyableScriptableObjectList = new[] { scene.data[0], scene.data[1], scene.data[0] };
        Engine.Step();
        Assert.Equal(326, scene.scroller.lowerLimit);
    }
}
