using System;
using System.Collections.Generic;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DB;
using Ralralin.WirelessSensor;


namespace Ralralin.DocClasses.Gait
{
	public class GaitAnalyser
    {        
        protected Side sideOfFirstSupport;
        protected List<List<FootContactWindow>> leftFootContactsList;
        protected List<List<FootContactWindow>> rightFootContactsList;
        protected List<List<FootSupport>> footSupportsList;
        protected List<FootSupport> footSupports;
        protected List<List<FootSupport>> leftFootSupportsList;
        protected List<List<FootSupport>> rightFootSupportsList;
        /// <summary>
        /// Static, so changing it affects every analyser in the process, not just this instance.
        /// </summary>
        static bool stepsStridesFromDistance = true;
        float leftLegLength = 0.0f;
        float rightLegLength = 0.0f;
        int travelAxis = 1;

        /// <summary>
        /// List of list of foot contact <br>
        /// The external list is made of steps lists (left and right)    
        /// </summary>
        /// <param name="leftFootContactsList"> List. of left step lists </param>
        /// <param name="rightFootContactsList">List. of right step lists </param>
        /// <param name="travelAxis">Civilisation axis:= 0 => X, 1 => Y, 2 => Z  (default := 1 (Y))</param>
        public GaitAnalyser(List<List<FootContactWindow>> leftFootContactsList, 
                            List<List<FootContactWindow>> rightFootContactsList, 
                            int travelAxis = 1)
        {
            // Requires at least one series with one contact on each side, or this indexing throws.
            // The lists are swapped so that the one whose first contact is named LFC is always
            // stored as the left list.
            if (leftFootContactsList[0][0].Name == "LFC")
            {
                this.leftFootContactsList = leftFootContactsList;
                this.rightFootContactsList = rightFootContactsList;
            }
            else if (rightFootContactsList[0][0].Name == "LFC")
            {
                this.leftFootContactsList = rightFootContactsList;
                this.rightFootContactsList = leftFootContactsList;
            }
            this.travelAxis = travelAxis;
        }

        /// <summary>
        /// Mesure stride length / steps length (true), or foot distance (false)  <br></br>
        /// Mesure de longueur de stride / steps (true) ou en progression pied (false)
        /// </summary>
        public static bool StepsStridesFromDistance { get => stepsStridesFromDistance; set => stepsStridesFromDistance = value; }

        /// <summary>
        /// length of left leg (m) <br></br>
        /// Longueur de la jambe gauche (m)
        /// </summary>
        public float LeftLegLength { get => leftLegLength; set => leftLegLength = value; }

        /// <summary>
        /// length of right leg (m) <br></br>
        /// Longueur de la jambe droite (m)
        /// </summary>
        public float RightLegLength { get => rightLegLength; set => rightLegLength = value; }

        /// <summary>
        /// Civilisation axis <br></br>
        /// 0 (X), 1 (Y), or 2 (Z)
        /// Axe de progression <br></br>
        /// 0 (X), 1 (Y), or 2 (Z)
        /// </summary>
        public int TravelAxis { get => travelAxis; set => travelAxis = value; }

        /// <summary>
        /// Number of steps in series <br></br>
        /// Nombre de pas dans la série
        /// </summary>
        public int TravelCount => leftFootContactsList.Count;

        /// <summary>
        /// Get first support. Default implementation returns first left foot contact  <br></br>
        /// Récupération du premier support. Valeur par défaut première impact de pied gauche
        /// </summary>
        protected virtual FootSupport FirstSupport
        {
            get
            {
                return GetFirstSupport(0);
            }
        }

        /// <summary>
        /// Get firts support of idx-th series. Default implementation  <br></br>
        /// Récupération du premier support de la idx-ième série. Valeur par défaut première impact de pied gauche
        /// </summary>
        /// <returns></returns>
        protected virtual FootSupport GetFirstSupport(int travelIdx) => leftFootContactsList[travelIdx][0];

        /// <summary>
        /// Side of first support<br></br>
        /// Côté du premier support
        /// </summary>
        public Side SideOfFirstSupport => sideOfFirstSupport;

        /// <summary>
        /// List of series of list of foot supports, default Ordered by Identificaion  <br></br>
        /// Liste des liste de support en série, ordonné par défault par indentification
        /// </summary>
        public List<List<FootSupport>> FootSupportsList => footSupportsList;

        /// <summary>
        /// List of series of list of left foot supports, default ordered by identification  <br></br>
        /// Liste des appuis du pied gauche, ordonné par défault par identification
        /// </summary>
        public List<List<FootSupport>> LeftFootSupportsList => leftFootSupportsList;

        /// <summary>
        /// List of series of list of right foot supports, default ordered by identification  <br></br>
        /// Liste des appuis du pied droit , ordonné par défault par identification
        /// </summary>
        public List<List<FootSupport>> RightFootSupportsList => rightFootSupportsList;
        /// <summary>
        /// List of foot supports, defaut ordered by identification  <br></br>
        /// Liste des supports, ordonnée par défault par identification
        /// </summary>
        public List<FootSupport> FootSupports => footSupports;

        /// <summary>
        /// Average left supports - not computed if null  <br></br>
        /// Valuesde supports left moyennes. pas calculé si null
        /// </summary>
        public AverageSupport LeftAverageSupport { get; } = null;

        /// <summary>
        /// Average right supports - not computed if null <br></br>
        /// Valuesde supports right moyennes. pas calculé si null 
        /// </summary>
        public AverageSupport RightAverageSupport { get; } = null;

        /// <summary>
        /// Global foot parameters (lateral, width, ...)      <br></br>
        /// Paramètres globaux de la marche (lateraux, écart, ...)     
        /// </summary>
        public GlobalGaitParam LeftGlobalGaitParam { get; } = new GlobalGaitParam { Side = Side.Left };

        /// <summary>
        /// Global foot parameters (lateral, width, ...)      <br></br>
        /// Paramètres globaux de la marche (lateraux, écart, ...)     
        /// </summary>
        public GlobalGaitParam RightGlobalGaitParam { get; } = new GlobalGaitParam { Side = Side.Right };

        /// <summary>
        /// Connais le suivant d'un pied donné  <br></br>
        /// Find following foot support of given foot
        /// </summary>
        /// <param name="support">Appui . Foot support</param>
        /// <returns>Appui suivant. Next foot supports</returns>
        protected FootSupport GetSupportAfter(double time)
        {
            foreach (List<FootSupport> list in FootSupportsList)
            {
                foreach (FootSupport support in list)
                {
                    if (support.S > time)
                        return support;
                }
            }
            return null;
        }

        /// <summary>
        /// Connais le suivant d'un pied donné  <br></br>
        /// Find following foot support of given foot
        /// </summary>
        /// <param name="support">Appui . Foot support</param>
        /// <returns>Appui suivant. Next foot supports</returns>
        protected FootSupport GetSupportAfter(double time, Side side)
        {
            foreach (List<FootSupport> list in FootSupportsList)
            {
                foreach (FootSupport support in list)
                {
                    if (support.S > time && support.Side == side)
                        return support;
                }
            }
            return null;
        }

        /// <summary>
        /// Connais le suivant d'un pied donné  <br></br>
        /// Find following foot support of given foot
        /// </summary>
        /// <param name="support">Appui . Foot support</param>
        /// <returns>Appui suivant. Next foot supports</returns>
        protected FootSupport GetFirstSupportAfter(FootSupport support)
        {
            foreach (List<FootSupport> list in FootSupportsList)
            {
                foreach (FootSupport support2 in list)
                {
                    if (support2.S > support.S)
                        return support2;
                }
            }
            return null;
        }

        /// <summary>
        /// Connais le suivant d'un pied donné  <br></br>
        /// Find following foot support of given foot
        /// </summary>
        /// <param name="support">Appui . Foot support</param>
        /// <param name="side">cote recherché</param>
        /// <param name="fromTravelIdx">travel d'où on démarre</param>
        /// <returns>Appui suivant. Next foot supports</returns>
        protected FootSupport GetSupportAfter(FootSupport support, Side side, int fromTravelIdx = -1)
        {
            // A start series past the last one gives null rather than an index error.
            if (fromTravelIdx >= this.TravelCount) return null;
            List<List<FootSupport>> supports = this.footSupportsList;
            if (fromTravelIdx < 0)
            {
                // Same side: in an alternating list the next same-side support is two places on,
                // so idx + 2 is taken without checking its side.
                if (support.Side == side)
                {
                    int idx = supports[support.TravelIdx].IndexOf(support);
                    if (idx + 2 < supports[support.TravelIdx].Count)
                    {
                        return supports[support.TravelIdx][idx + 2];
                    }
                    // No same-side support left in this series, so the search continues from the
                    // next series.
                    fromTravelIdx = support.TravelIdx + 1;
                }
                else
                { // support.Side != side
                    int idx = supports[support.TravelIdx].IndexOf(support);
                    for (int i = idx + 1; i < supports[support.TravelIdx].Count; i++)
                    {
                        if (supports[support.TravelIdx][i].Side == side)
                            return supports[support.TravelIdx][i];
                    }
                    // No later support on that side in this series, so the search continues from
                    // the next series.
                    fromTravelIdx = support.TravelIdx + 1;
                }
            }
            // Returns the first matching support of the first series that has one.
            for (int i = fromTravelIdx; i < supports.Count; i++)
            {
                var result = supports[i].Find(sup => sup.Side == side);
                if (result != null) return result;
            }
            return null;

        }

        /// <summary>
        /// Chaîne traduite <br></br>
        /// Translated string
        /// </summary>
        protected string GetString(string stringName)
        {
            return Translate.FromResx(stringName);
        }

        /// <summary>
        /// Debut des calculs  <br></br>
        /// Computation start 
        /// </summary>
        public virtual List<List<FootSupport>> ComputeFootSupports()
        {
            // One support list per series, indexed like the contact lists so footSupportsList[i]
            // matches leftFootContactsList[i].
            footSupportsList = new List<List<FootSupport>>();

            for (int i = 0; i < TravelCount; i++)
            {
                footSupportsList.Add(new List<FootSupport>());
            }

            footSupports = new List<FootSupport>();
            leftFootSupportsList = new List<List<FootSupport>>();
            rightFootSupportsList = new List<List<FootSupport>>();

            for (int i = 0; i < TravelCount; i++)
            {
                leftFootSupportsList.Add(new List<FootSupport>());
                rightFootSupportsList.Add(new List<FootSupport>());
                foreach (FootContactWindow item in leftFootContactsList[i])
                {
                    LeftGlobalGaitParam.StrideLength += (item.Next != null ? item.Next.ContactCenter - item.ContactCenter : 0.0f);
                    // Running mean: after n values the new mean is old + (x - old) / (n + 1). For
                    // example, old 2, x 5, n 2 gives 2 + 3/3 = 3.
                    LeftGlobalGaitParam.GaitLineDeltas += (item.GaitLineDelta - LeftGlobalGaitParam.GaitLineDeltas) / (LeftGlobalGaitParam.PossibleSteps + 1);
                    LeftGlobalGaitParam.PossibleSteps++;

                    FootSupport support = new FootSupport(item);

                    // Supports whose S lies before zero or past the test length are dropped. They
                    // still count in PossibleSteps and StrideLength above.
                    if (support.S < 0 || support.S > item.Test.Length)
                    {
                        continue;
                    }
                    footSupports.Add(support);
                    footSupportsList[i].Add(support);
                    leftFootSupportsList[i].Add(support);

                
                }
                
                foreach (FootContactWindow item in rightFootContactsList[i])
                {
                    RightGlobalGaitParam.StrideLength += (item.Next != null ? item.Next.ContactCenter - item.ContactCenter : 0.0f);
                    RightGlobalGaitParam.GaitLineDeltas += (item.GaitLineDelta - RightGlobalGaitParam.GaitLineDeltas) / (RightGlobalGaitParam.PossibleSteps + 1);
                    RightGlobalGaitParam.PossibleSteps++;

                    FootSupport support = new FootSupport(item);
                    if (support.S < 0 || support.S > item.Test.Length)
                    {
                        continue;
                    }

                    footSupports.Add(support);
                    footSupportsList[i].Add(support);
                    rightFootSupportsList[i].Add(support);                    

                }
                // Sort if identification mode is not on
                if(!leftFootContactsList[i][0].IdentMode) footSupportsList[i].Sort();
                if (!leftFootSupportsList[i][0].IdentMode) leftFootSupportsList[i].Sort();
                if (!rightFootSupportsList[i][0].IdentMode) rightFootSupportsList[i].Sort();
            }

        

            // Drops supports from the start of each series until the first one is on the side of
            // the first left contact of series 0. At least two supports are always kept.
            foreach (List<FootSupport> liste in footSupportsList)
            {
                int startRemove = 0;
                bool foundSide = false;

                while (!foundSide && startRemove < liste.Count - 2)
                {
                    if (liste[startRemove].Side == GetFirstSupport(0).ContactSide)
                    {
                        foundSide = true;
                        break;
                    }

                    liste.RemoveAt(startRemove);
                }

            }
            

            // Set to PossibleSteps - 1, independent of how many supports the trimming actually
            // removed.
            LeftGlobalGaitParam.NoteRemovedSteps = LeftGlobalGaitParam.PossibleSteps - 1;
            RightGlobalGaitParam.NoteRemovedSteps = RightGlobalGaitParam.PossibleSteps - 1;

           
            // Same trimming at the end, so each series also ends on that side, keeping at least
            // two supports.
            foreach (List<FootSupport> liste in footSupportsList)
            {
                int startRemove = 0;
                bool foundSide = false;

                while (!foundSide && startRemove < liste.Count - 2)
                {
                    if (liste[liste.Count - 1].Side == GetFirstSupport(0).ContactSide)
                    {
                        foundSide = true;
                        break;
                    }

                    liste.RemoveAt(liste.Count - 1);
                }
            }           

            for (int i = 0; i < TravelCount; i++)
            {
                // Links consecutive supports. The step is stored on the support with the greater
                // Z, and the Z gap is the absolute difference.
                for (int j = 0; j < footSupportsList[i].Count - 1; j++)
                {
                    FootSupport support = footSupportsList[i][j];
                    support.Next = footSupportsList[i][j + 1];
                    if (support.P.Z < support.Next.P.Z)
                        support.Next.Step = Math.Abs(support.P.Z - support.Next.P.Z);
                    else
                        support.Step = Math.Abs(support.P.Z - support.Next.P.Z);
                }
                // Strides are summed once every step of the series has been assigned.
                for (int j = 0; j < footSupportsList[i].Count - 1; j++)
                {
                    FootSupport support = footSupportsList[i][j];
                    support.Stride = support.Step + support.Next.Step;// le step est calculer apres, donc doit être appliqué au support suivant ici.
                }
            }
            // Supports deviating by more than this amount from the average are masked out by
            // MaskingLine.
            MaskingLine maskingLine = new MaskingLine(YAxeANA.PassingFigureZ - 0.5f/*max deviation from average to be keep*/);
            for (int i = 0; i < TravelCount; i++)
            {
                float stepLemgth = 0.0f;
                // A preset leg length wins. Otherwise the mean stride of this series is used and
                // stored, so later series reuse it. For example, strides 1.2, 1.4 and 1.3 give
                // 1.3.
                if (LeftLegLength > 0.0f)
                {
                    stepLemgth = LeftLegLength;
                }else if (leftFootSupportsList[i].Count > 0)
                {
                    for (int j = 0; j < leftFootSupportsList[i].Count; j++)
                    {
                        stepLemgth += (float)(leftFootSupportsList[i][j].Stride ?? 0);
                    }
                    stepLemgth /= leftFootSupportsList[i].Count;
                    LeftLegLength = stepLemgth;
                }
                Gaitline gaitLine = new Gaitline();
                gaitLine.CalculFromSupport((uint)i, leftFootSupportsList[i], stepLemgth);

                maskingLine.Supports = leftFootSupportsList[i];
                // The left list is replaced by the masked result. footSupportsList and
                // footSupports are not filtered.
                leftFootSupportsList[i] = maskingLine.GetMaskedBySupport();
            }
            for (int i = 0; i < TravelCount; i++)
            {
                float stepLemgth = 0.0f;
                if (RightLegLength > 0.0f)
                {
                    stepLemgth = RightLegLength;
                }
                else if (rightFootSupportsList[i].Count > 0)
                {
                    for (int j = 0; j < rightFootSupportsList[i].Count; j++)
                    {
                        stepLemgth += (float)(rightFootSupportsList[i][j].Stride ?? 0);
                    }
                    stepLemgth /= rightFootSupportsList[i].Count;
                    RightLegLength = stepLemgth;
                }
                Gaitline gaitLine = new Gaitline();
                gaitLine.CalculFromSupport((uint)i, rightFootSupportsList[i], stepLemgth);

                maskingLine.Supports = rightFootSupportsList[i];
                rightFootSupportsList[i] = maskingLine.GetMaskedBySupport();
            }

            return footSupportsList;
        }

        /// <summary>
        /// enlève les supports extrèmes
        /// </summary>
        /// <param name="supCount2RemovAtBegining"></param>
        /// <param name="supCount2RemovAtEnd"></param>
        public void RemoveExtremSupports(int supCount2RemovAtBegining = 1, int supCount2RemovAtEnd = 0)
        {
            for (int i = 0; i < leftFootSupportsList.Count; i++)
            {
                // Math.Min keeps the front removal within range for short lists.
                leftFootSupportsList[i].RemoveRange(0, Math.Min(supCount2RemovAtBegining, leftFootSupportsList[i].Count));
                rightFootSupportsList[i].RemoveRange(0, Math.Min(supCount2RemovAtBegining, rightFootSupportsList[i].Count));
                // The end removal has no such clamp; a list shorter than supCount2RemovAtEnd
                // throws.
                leftFootSupportsList[i].RemoveRange(leftFootSupportsList[i].Count - supCount2RemovAtEnd, supCount2RemovAtEnd);
                rightFootSupportsList[i].RemoveRange(rightFootSupportsList[i].Count - supCount2RemovAtEnd, supCount2RemovAtEnd);
            }



        }
    }

}
