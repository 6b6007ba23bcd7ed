/*
 * Asset holding the tutorial rows; Items exposes the typed array as IDataModel entries.
 */
namespace Ixreria.BOD
{
    using System;
    using UnityEngine;

    [Serializable, CreateAssetMenu(menuName = "BoD/Tutorial Config")]
    public class TutorialConfigList : ScriptableObject, IDataModelList
    {
        public TutorialConfig[] items;
        public IDataModel[] Items { get => items; }
    }
}
