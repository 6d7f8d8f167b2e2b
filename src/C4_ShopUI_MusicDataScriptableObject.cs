/*
 * Data asset describing one event song in the shop: icon, name as a sprite with a text fallback,
 * the difficulty to highlight, currency and price text, a preview audio ID, an optional
 * description, and whether each of five difficulties exists and is locked. The music page manager
 * copies these fields onto one row of the music page.
 */
using UnityEngine;

public class C4_ShopUI_MusicDataScriptableObject : C4_ShopUI_BuyableScriptableObject
{
    [SerializeField]
    [Tooltip("a 201*201 icon")]
    public Sprite musicIcon;

    [Tooltip("back up, if musicNameSprite exists, this will be ignored")]
    [SerializeField]
    public string musicNameString;

    [Tooltip("Left center anchor, if this is null, musicNameString will be used(render using TextMesh)")]
    [SerializeField]
    public Sprite musicNameSprite;

    [Tooltip("The playerCurrentPlayingLevel will be highlighted with level color")]
    [SerializeField]
    public EMapLevelName playerCurrentPlayingLevel;

    [Tooltip("priceType of an event music purchase. either bit/frag")]
    [SerializeField]
    public C4_ShopUI_PriceType.PriceType priceType;

    [Tooltip("The Price string to show for bit/frag. e.g. 3000")]
    [SerializeField]
    public string musicPrice;

    /// <summary>
    /// Stored as an ID string and handed to the row's audio player as its clip ID.
    /// </summary>
    [Tooltip("The AudioClip to play when user press the play button in event music page inside shopUI3.0")]
    [SerializeField]
    public string eventPreviewMusicID;

	/// <summary>
	/// The five availability flags default to true and the five lock flags to false, so a new asset
	/// shows every difficulty as present and unlocked.
	/// </summary>
	[Tooltip("Did the casual level of this single music exist?")]
	[SerializeField]
	public bool isCasualAvailable = true;

	[Tooltip("Did the normal level of this single music exist?")]
	[SerializeField]
	public bool isNormalAvailable = true;

	[Tooltip("Did the hard level of this single music exist?")]
	[SerializeField]
	public bool isHardAvailable = true;

	[Tooltip("Did the mega level of this single music exist?")]
	[SerializeField]
	public bool isMegaAvailable = true;

	[Tooltip("Did the giga level of this single music exist?")]
	[SerializeField]
	public bool isGigaAvailable = true;

	[Tooltip("Did the casual level of this single music locked?")]
	[SerializeField]
	public bool isCasualLocked;
	
	[Tooltip("Did the normal level of this single music locked?")]
	[SerializeField]
	public bool isNormalLocked;
	
	[Tooltip("Did the hard level of this single music locked?")]
	[SerializeField]
	public bool isHardLocked;
	
	[Tooltip("Did the mega level of this single music locked?")]
	[SerializeField]
	public bool isMegaLocked;
	
	[Tooltip("Did the giga level of this single music locked?")]
	[SerializeField]
	public bool isGigaLocked;

    /// <summary>
    /// A null or empty value hides the description text on the music row.
    /// </summary>
    [SerializeField]
    public string descString = string.Empty;

}
