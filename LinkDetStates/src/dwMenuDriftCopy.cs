/*
 * Lists the drift copies of one group on an NGUI grid. RebuildWidget sets the round type to
 * normal, fills the grid for the static GroupID and sets the guild's scene if it has none.
 * FillData clears the old children and picks the cell width, grid x and item prefab depending on
 * whether the group is 0. It then creates one item for each copy config in that group.
 */
using UnityEngine;
using Protocol;

public class dwMenuDriftCopy : MenuComponent<dwMenuDriftCopy>
{
    [SerializeField] public UILabel TitleLabel = null;
    [SerializeField] public dwItemDriftCopy ItemDriftCopyPerfab1 = null;
    [SerializeField] public dwItemDriftCopy ItemDriftCopyPerfab2 = null;
    [SerializeField] public UIGrid ItemGrid = null;

    [SerializeField] public float GridX1 = 20.0f;
    [SerializeField] public float GridX2 = 10.0f;

    [SerializeField] public float CellWidth1 = 380.0f;
    [SerializeField] public float CellWidth2 = 320.0f;

    /// <summary>
    /// The group to show, read on each rebuild. Group 0 uses the first prefab and layout values;
    /// any other group uses the second.
    /// </summary>
    public static int GroupID = 0;

    public override void RebuildWidget()
    {
        dwStationCfg.m_RoundType = ENMDRIFTROUNDTYPE.ENMDRIFTROUNDTYPE_NORMAL;

        FillData(GroupID);

        if (null == Guild.Instance.m_Scene)
        {
            Guild.Instance.SetCurrentScene(Guild.SceneType.MainMenu, -1);
        }
    }

    public void OnBack()
    {

    }

    private void ClearCopyInst()
    {
        if (ItemGrid != null)
        {
            // Children are detached before Destroy because Destroy only takes effect at the end of
            // the frame. Without detaching, childCount would never drop and this loop would not
            // end.
            while (ItemGrid.transform.childCount > 0)
            {
                Transform child = ItemGrid.transform.GetChild(0);

                child.parent = null;

                Object.Destroy(child.gameObject);
            }
        }
    }

    public void FillData(int groupID)
    {
        DriftWorldCfg dwCfg = dwStationCfg.m_DWCfg;

        ClearCopyInst();

        if (dwCfg != null && ItemGrid != null)
        {
            ItemGrid.cellWidth = (groupID == 0) ? CellWidth1 : CellWidth2;

            Vector3 gridPo = ItemGrid.transform.localPosition;

            gridPo.x = (groupID == 0) ? GridX1 : GridX2;

            ItemGrid.transform.localPosition = gridPo;

            // The loop index also serves as the copy type, so astDCopyCfgs is indexed by
            // ENMDRIFTCOPYTYPE. Entries from other groups are skipped.
            for (int i = 0; i < dwCfg.bCopyNum; i++)
            {
                DCopyCfg copyCfg = dwCfg.astDCopyCfgs[i];

                if (copyCfg != null && copyCfg.wGroupID == groupID)
                {
                    dwItemDriftCopy itemDriftCopy = CreateItemDriftCopy((ENMDRIFTCOPYTYPE)i, copyCfg);

                    if (itemDriftCopy != null)
                    {
                        itemDriftCopy.transform.localPosition = Vector3.zero;

                        ssUtil.Attach2Parent(itemDriftCopy.transform, ItemGrid.transform);
                    }
                }
            }

            // Lays out the new children using the cell width set above.
            ItemGrid.Reposition();
        }

        if (TitleLabel != null)
        {
            // The title key is "dwCopyGroupTitle" followed by the group number.
            TitleLabel.text = string.Format(Localization.instance.Get("dwCopyGroupTitle" + groupID));
        }
    }

    private dwItemDriftCopy CreateItemDriftCopy(ENMDRIFTCOPYTYPE type, DCopyCfg copyCfg)
    {
        dwItemDriftCopy perfab = (copyCfg.wGroupID == 0) ? ItemDriftCopyPerfab1 : ItemDriftCopyPerfab2;

        if (perfab != null)
        {
            dwItemDriftCopy iter = Object.Instantiate(perfab) as dwItemDriftCopy;

            if (iter != null)
            {
                iter.FillData(type, copyCfg);

                return iter;
            }
        }

        return null;
    }
}
