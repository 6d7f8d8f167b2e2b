/*
 * Builds the music shop page from three music entries after one Engine step. It checks each row's
 * name, height, price, preview clip and buy callback, along with which name, description and icon
 * variants show. It also checks the level buttons, the scroll limit for one and three rows, and
 * how a drag that starts on a level button differs from a click. The last test checks the screen
 * bounds of C4_ShopUI_Utility.isInsideScreen.
 */
using UnityEngine;
using Xunit;

public class MusicTests
{
    [Fact]
    public void RowsAreBuiltFromTheDataAndABuyPressReportsItsRow()
    {
        MusicScene scene = new MusicScene();
        Engine.Step();
        Assert.Equal(3, scene.page.holderGameObjectList.Length);
        for (int row = 0; row < 3; row++)
        {
            Assert.Equal("music - " + scene.data[row].musicNameString, scene.page.holderGameObjectList[row].name);
            // Row i sits at GetWorldHeight(i), the same spacing the scroll limits below are
            // measured in.
            Assert.Equal(C4_ShopUI_Utility.GetWorldHeight(row), scene.page.holderGameObjectList[row].transform.localPosition.y);
            Assert.Equal(scene.data[row].musicPrice, scene.Row(row).setPriceStringScript.GetComponent<TextMesh>().text);
            Assert.Equal(scene.data[row].eventPreviewMusicID, scene.Row(row).audioPlayer.AudioClipID);
        }
        scene.Buy(2);
        Assert.Same(scene.data[2], scene.bought);
    }

    [Fact]
    public void NameDescriptionPriceIconAndLevelsFollowTheData()
    {
        MusicScene scene = new MusicScene();
        Engine.Step();
        Assert.True(scene.Row(0).setNameSpriteScript.gameObject.activeSelf);
        // Row 0 shows its name as a sprite, and row 1 shows it as text. The description shows only
        // on row 2.
        Assert.False(scene.Row(0).setNameTextMeshScript.gameObject.activeSelf);
        Assert.False(scene.Row(1).setNameSpriteScript.gameObject.activeSelf);
        Assert.Equal("Song Two", scene.Row(1).setNameTextMeshScript.GetComponent<TextMesh>().text);
        Assert.False(scene.Row(1).DescTextMesh.gameObject.activeSelf);
        Assert.True(scene.Row(2).DescTextMesh.gameObject.activeSelf);
        Assert.Equal("frag icon", scene.Row(1).setPriceTypeIconScript.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("bit icon", scene.Row(2).setPriceTypeIconScript.GetComponent<SpriteRenderer>().sprite.name);
        // Each expected string lists the level names whose object is active: row 1 highlights only
        // hard, shows all four levels and locks only mega.
        Assert.Equal("hard", scene.Levels(i => scene.Row(1).musicLevelController.highlights[i].activeSelf));
        Assert.Equal("casual normal hard mega", scene.Levels(i => scene.Row(1).musicLevelController.levels[i].activeSelf));
        Assert.Equal("mega", scene.Levels(i => scene.Row(1).musicLevelController.locks[i].activeSelf));
    }

    [Fact]
    public void ScrollLimitIsTwoRowsForOneEntryAndFollowsTheCountForThreeAndANoticeDragScrolls()
    {
        MusicScene one = new MusicScene(1);
        Engine.Step();
        // A single entry still gets a limit of minus two row heights rather than one.
        Assert.Equal(-C4_ShopUI_Utility.GetWorldHeight(2), one.scroller.lowerLimit);
        MusicScene three = new MusicScene(3);
        Engine.Step();
        // With three rows the limit is 326.
        Assert.Equal(326, three.scroller.lowerLimit);
        // Dragging past either end is clamped, so the page stops at 326 going up and at 0 going
        // down.
        three.DragPage(1000);
        Assert.Equal(326, three.scroller.transform.localPosition.y);
        three.DragPage(-1000);
        Assert.Equal(0, three.scroller.transform.localPosition.y);

        // A press on a level button that is then dragged 150 units scrolls the page by 150 and
        // reports no level click. A plain click on level index 2 reports HARD with row 0's data.
        Engine.Press(three.Row(0).musicLevelController.levels[2]);
        Engine.Drag(Input.mousePosition + new Vector3(0, 150, 0));
        Engine.Release();
        Assert.Equal(150, three.scroller.transform.localPosition.y);
        Assert.Null(three.levelClicked);
        Engine.Click(three.Row(0).musicLevelController.levels[2]);
        Assert.Equal(EMapLevelName.HARD, three.levelClicked.Value.level);
        Assert.Same(three.data[0], three.levelClicked.Value.musicData);
    }

    [Fact]
    public void InsideScreenIncludesItsEdges()
    {
        // The bounds include their edges: x = ±1910 and y from -300 to 1080 count as inside, and
        // half a unit past any edge does not.
        Assert.True(C4_ShopUI_Utility.isInsideScreen(new Vector3(-1910, -300, 0)));
        Assert.True(C4_ShopUI_Utility.isInsideScreen(new Vector3(1910, 1080, 0)));
        Assert.False(C4_ShopUI_Utility.isInsideScreen(new Vector3(1910.5f, 0, 0)));
        Assert.False(C4_ShopUI_Utility.isInsideScreen(new Vector3(0, -300.5f, 0)));
    }
}
