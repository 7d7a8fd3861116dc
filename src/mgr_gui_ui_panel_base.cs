/*
 * Declares the list of check_popup_data entries that mgr_gui keeps in its back-panel region.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        #region back panel

        List< check_popup_data > _check_popup_type_list = new List<check_popup_data>();

        #endregion
}
