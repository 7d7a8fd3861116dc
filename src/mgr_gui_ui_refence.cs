/*
 * Declares the message and background panel prefabs. ui_unload asks Unity to unload unused assets
 * and then sets the atlas and inactive-container references to null.
 */
using UnityEngine;
using FenteRio;

public partial class mgr_gui : MonoBehaviour 
{
        #region main - panel ids -
        [Header("- main panel -")]
        // front page
        public                          GameObject       _pf_pl_msg;
        public                          GameObject       _pf_pl_bg;
        #endregion

        void load_resource()
        {
        }

        void ui_unload()
        {
                Resources.UnloadUnusedAssets();

                _avatar_class_atlas = null;
                _container_inactive = null;
        }
}
