using System;

namespace GalviDex.Base
{
    /// <summary>
    /// One shared set of working settings, obtained through GetInstance. Every field is public and
    /// writable, so a change made by one form is seen by every other reader.
    /// </summary>
    public class Variables
    {
        #region Properties & binary
        // Variable additionnelles
        // Initialisation groupe
        private static Variables Instance = null;
        public String GroupDependence;


        // Correspondance d'outils
        public bool ToolMatchNone;
        public Int64? ToolMachineMatch;    // Outils machine lié explicitement
        public bool ToolMatchFirst;
        public bool ToolDirectionC = false; // Correspondance de 'direction' de la coupe
        
        // Corespondance d'outils (Main)
        public Int32? ToolMatchM1;         // Outils machine associé à la correspondance 
        public Int16 ToolMatchMMode1;   // Diametre de la matiere d'oeuvre (Minsup, Min, Min, Minetud, Matinf, Egal, Matsup, Max, Maxinf, Maxetud, Maxsup)
        public Single ToolMatchSize1;    // Diametre de la matiere d'oeuvre
        
        // Corespondance d'outils (Clamping 1)
        public Int32? ToolMatchC1;         // Dimension de serrage
        public Int16 ToolMatchCMode1;   // De (Min, Minetud, Matinf, Egal, Matsup, Max, Maxinf, Maxetud)
        public Single ToolMatchCMin1;
        public Single ToolMatchCMax1;
        // Corespondance d'outils (Clamping 2)
        public Int32? ToolMatchC2;         // Dimension de serrage
        public Int16 ToolMatchCMode2;   // De (Min, Minetud, Matinf, Egal, Matsup, Max, Maxinf, Maxetud)
        public Single ToolMatchCMin2;
        public Single ToolMatchCMax2;
        // Corespondance d'outils (Clamping 3)
        public Int32? ToolMatchC3;         // Dimension de serrage
        public Int16 ToolMatchCMode3;   // De (Min, Minetud, Matinf, Egal, Matsup, Max, Maxinf, Maxetud)
        public Single ToolMatchCMin3;
        public Single ToolMatchCMax3;

        // Creation de moules
        public Int64? ToolNewPartID;
        #endregion

        //*******************************************************************//
        public static Variables GetInstance()
        {
            // Created on the first request and then kept; nothing shown ever clears it.
            if (Instance == null)
            {
                Instance = new Variables();
            }
            return Instance;
        }


        public bool IsGroupSelectable()
        {
            // Any non-empty value, even whitespace alone, makes the group fixed; only null or ""
            // leaves the group free to choose.
            return String.IsNullOrEmpty(GroupDependence);
        }
    }
}
