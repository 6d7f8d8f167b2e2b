using System.Collections;
using UnityEngine;

/// <summary>
/// Opens and closes a package row's detail view: the detail button gives way to the back button and
/// the song icons move by detailIconOffset. A back press closes it and raises onCollapse.
/// </summary>
public class C4_ShopUI_PackagePrefabAnimator : MonoBehaviour {

    [HideInInspector]
    public GameObject[] songIcons;
    public Vector3 detailIconOffset = new Vector3(0f, -200f, 0f);

    public event System.Action onCollapse;

    private C4_ShopUI_PackagePrefabButtonsReference buttons;
    private float speed = 1f;

    void Start()
    {
        buttons = GetComponentInChildren<C4_ShopUI_PackagePrefabButtonsReference>();
        buttons.detailButtonBackHolder.GetComponentInChildren<CUI_Button>().onPressedEvent += Collapse;
        buttons.detailButtonBackHolder.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the detail view over 1 / speed seconds.
    /// </summary>
    public void Expand(float speed)
    {
        this.speed = speed;
        buttons.detailButtonHolder.gameObject.SetActive(false);
        buttons.detailButtonBackHolder.gameObject.SetActive(true);
        StartCoroutine(moveIcons(detailIconOffset, null));
    }

    void Collapse()
    {
        StartCoroutine(moveIcons(detailIconOffset * -1f, () =>
        {
            buttons.detailButtonBackHolder.gameObject.SetActive(false);
            buttons.detailButtonHolder.gameObject.SetActive(true);
            if (onCollapse != null)
                onCollapse();
        }));
    }

    IEnumerator moveIcons(Vector3 offset, System.Action onFinish)
    {
        Vector3[] from = new Vector3[songIcons.Length];
        for (int i = 0; i < songIcons.Length; i++)
            from[i] = songIcons[i].transform.localPosition;

        for (float t01 = 0; t01 < 1; t01 += Time.deltaTime * speed)
        {
            for (int i = 0; i < songIcons.Length; i++)
                songIcons[i].transform.localPosition = from[i] + offset * t01;
            yield return null;
        }
        for (int i = 0; i < songIcons.Length; i++)
            songIcons[i].transform.localPosition = from[i] + offset;

        if (onFinish != null)
            onFinish();
    }
}
