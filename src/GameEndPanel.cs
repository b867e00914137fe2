/*
 * A panel whose Init is empty; it adds no behaviour to BasePanel.
 */
using UnityEngine;

public class GameEndPanel : BasePanel
{
    public override void Init()
    {
    }
}
