/*
 * Adapts a SupportData to ISupport. SolverId and Type go through the wrapped data's Configuration,
 * and EntityIds returns the wrapped data's EntityIds list, so the class keeps nothing of its own
 * beyond the wrapped data.
 */
using System.Collections.Generic;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh.RomObjects;

namespace Melmedex.Rom.Interop.Mesh
{
    internal class Support : ISupport
    {
        private readonly SupportData _data;

        internal Support(SupportData data)
        {
            _data = data;
        }

        internal SupportData SupportData
        {
            get { return _data; }
        }

        public string SolverId
        {
            get { return _data.Configuration.SolverId; }
            // Writes go to the Configuration object the wrapped data returns.
            set { _data.Configuration.SolverId = value; }
        }

        public IList<int> EntityIds
        {
            get { return _data.EntityIds; }
        }

        public SupportEntityType Type
        {
            get { return _data.Configuration.EntitiesType; }
        }
    }
}
