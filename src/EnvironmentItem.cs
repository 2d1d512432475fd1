/*
 * A world item whose data update step is overridden to do nothing.
 */
using UnityEngine;

public class EnvironmentItem : WorldItem
{
    protected override void UpdateData()
    {
        ////Do nothing
    }
}
