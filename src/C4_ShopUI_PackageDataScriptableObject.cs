/*
 * Data asset for a song package: its name as a sprite with a text fallback, its price text, and
 * one SongData entry per included song. Each entry has a name sprite, an icon, a preview audio ID,
 * a level and a background cover ID.
 */
using UnityEngine;
using System;

public class C4_ShopUI_PackageDataScriptableObject : C4_ShopUI_BuyableScriptableObject
{
    /// <summary>
    /// The package page creates one song icon per entry and indexes the prefab's songNames array
    /// with the same index, so that array needs at least as many slots.
    /// </summary>
    [SerializeField]
    [Tooltip("can be 1~4 song(s), packed into a package")]
    public SongData[] songDataList;

    [Tooltip("back up, if packageNameSprite is null, this will be used(render using TextMesh)")]
    [SerializeField]
    public string packageNameString;

    [SerializeField]
    [Tooltip("left anchor, if this is null, packageNameString will be used(render using TextMesh)")]
    public Sprite packageNameSprite;

    [SerializeField]
    [Tooltip("the string shown for price. e.g. HKD 00000000.00")]
    public string packagePriceString;

    [Serializable]
    public struct SongData
    {
        [Tooltip("center anchor, if this is null, songNameString will be used(render using TextMesh)")]
        [SerializeField]
        public Sprite songNameSprite;

        [Tooltip("201*201 sprite icon")]
        [SerializeField]
        public Sprite songIconSprite;

        [SerializeField]
        [Tooltip("should be able to loop, a short audio preview when user press the song icon play button")]
        public string songAudioPreviewID;

        [SerializeField]
        [Tooltip("the level icon shown when detail button is pressed")]
        public Level level;

        [Tooltip("will use ID to load a 1920*1080, center anchor. when package detail button is pressed, BG image will switch to this image")]
        [SerializeField]
        public string BGCoverSpriteID;

        /// <summary>
        /// Difficulty shown for the song when the detail view opens.
        /// </summary>
        public enum Level  { easy, normal, hard, mega, giga };
    }

}
