/*
 * Extends the owner price definition with a factory that creates new instances bound to a given
 * data provider and key.
 */
namespace GalviDex.Platform.WTEntities
{
    using System;
    using System.Runtime.InteropServices;
    using GalviDex.Base;

    [ComVisible(false)]
    [DBTable("Owner", "ID", KeyName = "Nr")]
    public class OwnersPricesDefinitionExt : OwnersPricesDefinition, IUpdatableFromCat
    {
        public OwnersPricesDefinitionExt(WTDataProvider _wtdp = null, int _activeNr = 0) : base(_wtdp, _activeNr)
        { 
        }

        public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, Int32 keyvalue)
        {
            // Returns a new object rather than this one; keyvalue is passed to the base
            // constructor as _activeNr.
            return new OwnersPricesDefinitionExt(wtdp, keyvalue);

        }
    }
}
