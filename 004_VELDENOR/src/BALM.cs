/*
 * Runs a sparse Levenberg-Marquardt bundle adjustment over one parameter vector that holds every
 * camera block followed by every point block. Subclasses supply visibility, measurements,
 * predictions and Jacobians through the virtual hooks. Init builds a point-by-camera visibility
 * index and allocates one Jacobian, W and Y block per visible pair, so it must run before
 * Optimize. Each Optimize iteration fills U, V, W and the gradient eab. It then repeats damped
 * trials until a step lowers the error or a stop test fires: damp the diagonals, eliminate the
 * points through the Schur complement S, solve the camera step by Cholesky and back-substitute the
 * point steps.
 */
using System;
using System.Linq;

namespace VELDENOR
{
    public class BALM
    {
        #region Variables
        // .........................................................................
        // Liées à la part commune des vecteurs params de tous les algos Bundle-Adjustment
        protected int nbPts;              // Nb de points
        protected int nbCam;              // Nb de caméras
        protected int nbParamByPt;        // Nb de paramètres associé à un point j
        protected int nbParamByCam;       // Nb de paramètres associé à une caméra i
        protected int nbEquaByPt;         // Nb d'équation ramené à un point j
        /// <summary>
        /// Optimize copies each accepted step into this same instance, so the object returned by
        /// Param follows the latest accepted estimate.
        /// </summary>
        private VectorD param;            // Vecteur des paramètres (caméras puis points)

        /// <summary>
        /// There is one block per visible pair, indexed by that pair's storage index in idxij;
        /// jacB, W and Y use the same index.
        /// </summary>
        protected MatrixD[] jacA;              // jacobiennes d'une projection par rapport aux paramètres de la caméra i.
        protected MatrixD[] jacB;              // jacobiennes d'une projection par rapport aux paramètres du point j.
        protected MatrixD[] U;                 // Dérivées partielles secondes liées aux caméras (matrice creuse partie supérieure gauche)
        protected MatrixD[] V;                 // Dérivées partielles secondes liées aux points (matrice de diagonale)
        /// <summary>
        /// This is rebuilt by LU inside every damping trial from the damped V, so it always matches
        /// the current mu.
        /// </summary>
        protected MatrixD[] V_1;               // Inverse de V
        protected MatrixD[] W;                 // Dérivées partielles secondes liées aux points et aux caméras
        protected MatrixD[] Y;                 // Dérivées partielles secondes liées aux points et aux caméras (Yij = Wij*Vj^-1)

        /// <summary>
        /// Cameras below this index are held fixed. Their U is not damped, their W and Y blocks
        /// stay cleared, their S blocks are not written, they are skipped in the point
        /// back-substitution, and their step entries are cleared after the solve.
        /// </summary>
        protected int firstValidCam;

        private MatrixD S;                     // Complément de Schur (système réduit aux caméras)
        protected VectorD hx;                  // Valeurs estimées
        protected VectorD x;                   // Valeurs mesurées
        protected VectorD e;                   // Résidus (x - hx)
        protected VectorD eab;                 // Gradient (partie caméras puis partie points)
        protected VectorD diagUV;              // Sauvegarde des diagonales de U et V
        protected VectorD dp;                  // Incrément des paramètres

        private const double SBA_EPSILON = 1e-12;
        /// <summary>
        /// This is the divisor in the -3 test: a step whose squared norm reaches (|p|² + eps2) ×
        /// 1e24 counts as divergent.
        /// </summary>
        private const double SBA_EPSILON_SQ = 1e-24;

        /// <summary>
        /// These are the squared residual norms at the start and after the last accepted step.
        /// Residue and InitialResidue divide them by nvis, the count of visible pairs, not of
        /// equations.
        /// </summary>
        private double init_p_eL2;
        private double p_eL2;
        /// <summary>
        /// nobs is nvis × nbEquaByPt, and nvar counts all camera and point parameters. Example: 3
        /// cameras of 6 parameters and 10 points of 3 give nvar = 48.
        /// </summary>
        private int nvis;
        private int nobs;
        private int nvar;
        /// <summary>
        /// This is 0 while a damping trial is pending and 1 after an accepted step; negative values
        /// are the termination codes set in Optimize.
        /// </summary>
        private int stop;

        /// <summary>
        /// With xCanChange set, Get_x reloads measurements on every call. Otherwise only the first
        /// call fills x, and xAlreadyLoaded blocks later reloads.
        /// </summary>
        protected bool xCanChange;
        protected bool xAlreadyLoaded;
        protected int iterCount;
        protected int successCount;

        /// <summary>
        /// Rows are points and columns are cameras. An entry's storage index selects its Jacobian,
        /// W and Y blocks and its residual slice at idx × nbEquaByPt.
        /// </summary>
        private CRSMatrix idxij;
        /// <summary>
        /// These scratch buffers receive, per entry, its storage index and its column or row
        /// number. Every helper shares them, so a helper must not call another while iterating
        /// them.
        /// </summary>
        private int[] rcidxs;
        private int[] rcsubs;

        /// <summary>
        /// eps1 bounds the gradient's largest entry, eps2 the step relative to the parameters, and
        /// eps3_sq the squared error. tau scales the first damping factor from the largest saved
        /// diagonal entry.
        /// </summary>
        private double eps1 = 1e-20;
        private double eps2 = 1e-20;
        private double eps3_sq = 1.0;
        private double tau = 0.001;
        #endregion

        #region Constructeurs
        /// <summary>
        /// This leaves param null; it has to be set, for instance through BuildFirstParamVector,
        /// before Optimize reads it.
        /// </summary>
        public BALM()
        {
        }

        public BALM(int nbPts, int nbParamByPt, int nbEquaByPt, int nbCam, int nbParamByCam, int firstValidCam)
        {
            this.nbPts = nbPts;
            this.nbCam = nbCam;
            this.nbParamByPt = nbParamByPt;
            this.nbParamByCam = nbParamByCam;
            this.nbEquaByPt = nbEquaByPt;
            this.firstValidCam = firstValidCam;
        }

        public BALM(VectorD param, int nbPts, int nbParamByPt, int nbEquaByPt, int nbCam, int nbParamByCam, int firstValidCam)
        {
            this.param = param;
            this.nbPts = nbPts;
            this.nbCam = nbCam;
            this.nbParamByPt = nbParamByPt;
            this.nbParamByCam = nbParamByCam;
            this.nbEquaByPt = nbEquaByPt;
            this.firstValidCam = firstValidCam;
        }
        #endregion

        // Allocation des structures de travail
        protected virtual void Init()
        {
            // Init must run before Optimize, which allocates none of these blocks or vectors. The
            // visibility index is built first because nvis sizes every per-pair array.
            rcidxs = new int[nbPts];
            rcsubs = new int[nbPts];
            BuildIndex_ijMatrix();
            nvis = idxij.NNZ;
            nobs = nvis * nbEquaByPt;
            nvar = nbCam * nbParamByCam + nbPts * nbParamByPt;

            jacA = new MatrixD[nvis];
            jacB = new MatrixD[nvis];
            U = new MatrixD[nbCam];
            V = new MatrixD[nbPts];
            V_1 = new MatrixD[nbPts];
            W = new MatrixD[nvis];
            Y = new MatrixD[nvis];

            for (int k = 0; k < nvis; k++)
            {
                jacA[k] = new MatrixD(nbEquaByPt, nbParamByCam);
                jacB[k] = new MatrixD(nbEquaByPt, nbParamByPt);
                W[k] = new MatrixD(nbParamByCam, nbParamByPt);
                Y[k] = new MatrixD(nbParamByCam, nbParamByPt);
            }
            for (int i = 0; i < nbPts; i++)
            {
                V[i] = new MatrixD(nbParamByPt, nbParamByPt);
                V_1[i] = new MatrixD(nbParamByPt, nbParamByPt);
            }
            for (int j = 0; j < nbCam; j++)
            {
                U[j] = new MatrixD(nbParamByCam, nbParamByCam);
            }

            x = new VectorD(nobs);
            hx = new VectorD(nobs);
            eab = new VectorD(nvar);
            diagUV = new VectorD(nvar);
            S = new MatrixD(nbCam * nbParamByCam, nbCam * nbParamByCam);
            dp = new VectorD(nvar);
        }

        // Construction de la matrice creuse des visibilités (point i vu par la caméra j)
        private void BuildIndex_ijMatrix()
        {
            // Pairs are scanned point by point, then camera by camera, through IsPointInCam. With
            // the base hook, which returns false, the index stays empty and nvis is zero.
            idxij = new CRSMatrix(nbPts, nbCam);
            int count = 0;
            for (int i = 0; i < nbPts; i++)
            {
                for (int j = 0; j < nbCam; j++)
                {
                    if (IsPointInCam(i, j))
                    {
                        idxij.Add(i, j);
                        count++;
                    }
                }
            }
            idxij.NNZ = count;
        }

        #region Propriétés
        public VectorD Param
        {
            get { return param; }
        }

        public virtual double InitialResidue
        {
            // This is the RMS over visible pairs: init_p_eL2 = 50 and nvis = 8 give sqrt(6.25) =
            // 2.5.
            get { return Math.Sqrt(init_p_eL2 / nvis); }
        }

        public int SuccessCount
        {
            get { return successCount; }
        }

        public virtual double Residue
        {
            get { return Math.Sqrt(p_eL2 / nvis); }
        }

        public int PointsStartParamIndex
        {
            // This is the offset of point 0 in param and eab; point i starts i × nbParamByPt
            // later. Example: 3 × 6 + 2 × 3 = 24 for point 2.
            get { return nbCam * nbParamByCam; }
        }
        #endregion

        public int Optimize()
        {
            // A negative limit makes Optimize fall back to 100 iterations.
            return Optimize(-1);
        }

        // Levenberg-Marquardt creux : retourne le code d'arrêt (négatif)
        public int Optimize(int nbMaxIter)
        {
            // The result is stop. -1 means the gradient fell below eps1 or a V inversion failed;
            // -2 means the step was too small; -3 means it was too large; -4 means damping growth
            // ran out; -5 means the squared error reached eps3_sq. -6 arises only when no
            // iteration runs (limit 0). 1 means the limit ended the loop after an accepted step,
            // and -100 means an exception.
            int result;
            try
            {
                VectorD ea = new VectorD(nbCam * nbParamByCam);
                // This holds one point's reduced gradient at a time and is refilled for every
                // point.
                VectorD eb = new VectorD(nbParamByPt);
                VectorD newParam = new VectorD(nvar);
                int pointsStart = nbCam * nbParamByCam;
                double mu = 0.0;
                double eps2Sq = eps2 * eps2;
                // This is the lower bound on the shrink factor, so one accepted step divides mu by
                // at most about 3.
                double minRatio = 0.3333333334;
                int nu = 2;
                successCount = 0;
                if (nbMaxIter < 0)
                    nbMaxIter = 100;

                // Measurements and predictions at the starting parameters give e = x - hx and the
                // initial squared error.
                PrepareToEvaluate(param);
                Get_x(param, x);
                Evaluate(param, hx);
                e = x - hx;
                init_p_eL2 = p_eL2 = e.NormSq(0);
                stop = iterCount = 0;

                while (iterCount < nbMaxIter && stop >= 0)
                {
                    stop = 0;
                    ComputeJac(param);
                    // ComputeUj_eaj and ComputeVi_ebi accumulate into eab, so it must be zeroed
                    // before them.
                    eab.Fill(0.0);
                    ComputeUj_eaj();
                    ComputeVi_ebi();
                    ComputeWij();
                    double eabMax = eab.MaxAbs();
                    double paramNormSq = param.NormSq(0);
                    // The diagonals are saved before any damping, so a rejected trial can restore
                    // them instead of stacking successive mu values.
                    SaveDiagOfUjVi();

                    if (eabMax <= eps1)
                    {
                        stop = -1;
                        break;
                    }

                    // mu is seeded only here and then carried across iterations, rescaled by every
                    // trial.
                    if (iterCount == 0)
                        mu = tau * diagUV.Max(firstValidCam * nbParamByCam);

                    while (stop == 0)
                    {
                        // Amortissement des diagonales
                        for (int j = firstValidCam; j < nbCam; j++)
                            U[j].AddToDiag(mu);
                        for (int i = 0; i < nbPts; i++)
                        {
                            V[i].AddToDiag(mu);
                            // The inversion works on a copy, so V keeps its damped diagonal until
                            // RestoreDiagUjVi overwrites it. A failed inversion ends Optimize with
                            // -1.
                            if (!LU.Inverse(V[i].Copy(), V_1[i]))
                                return -1;
                        }

                        ComputeYij();
                        // S and ea now hold the reduced camera system: S_jk = U_j (when j = k) −
                        // Σ_i Y_ij W_ikᵀ, and ea_j = ea_j − Σ_i Y_ij eb_i.
                        ComputeSjk_ej(S, ea);

                        // If Cholesky fails, stop stays 0, so the trial is handled like a rejected
                        // step and mu grows.
                        if (Cholesky.Solve(S, ea, dp))
                        {
                            dp.Fill(0, firstValidCam * nbParamByCam, 0.0);

                            // Calcul des incréments des points
                            for (int i = 0; i < nbPts; i++)
                            {
                                int count = idxij.GetElementsInRow(i, rcidxs, rcsubs);
                                eb.Fill(0.0);
                                for (int n = 0; n < count; n++)
                                {
                                    int cam = rcsubs[n];
                                    if (cam >= firstValidCam)
                                    {
                                        int idx = rcidxs[n];
                                        // This forms eb = eb_i − Σ_j W_ijᵀ dp_j over the non-fixed
                                        // cameras seeing point i; V_1[i] · eb then gives that
                                        // point's step.
                                        W[idx].SubATxV((double[])dp, cam * nbParamByCam, (double[])eb, 0);
                                    }
                                }
                                eb.Add(eab, pointsStart + i * nbParamByPt);
                                V_1[i].Mult(eb, dp, pointsStart + i * nbParamByPt);
                            }

                            newParam.Add(param, dp);
                            double dpNormSq = dp.NormSq(0);

                            // With eps2 = 1e-20, this stops once |dp|² ≤ 1e-40 |p|².
                            if (dpNormSq <= eps2Sq * paramNormSq)
                                stop = -2;

                            if (stop == 0 && dpNormSq >= (paramNormSq + eps2) / SBA_EPSILON_SQ)
                                stop = -3;

                            if (stop == 0)
                            {
                                PrepareToEvaluate(newParam);
                                Get_x(newParam, x);
                                Evaluate(newParam, hx);
                                // hx now holds the new residuals, which become e if the step is
                                // accepted.
                                hx.Sub(x, hx);
                                double newErrorSq = hx.NormSq(0);

                                double[] dpValues = (double[])dp;
                                double[] eabValues = (double[])eab;
                                double dL = 0.0;
                                // dL is the decrease predicted by the damped linear model,
                                // dpᵀ(mu·dp + g).
                                for (int k = 0; k < nvar; k++)
                                    dL += dpValues[k] * (mu * dpValues[k] + eabValues[k]);
                                double dF = p_eL2 - newErrorSq;

                                if (dL > 0.0 && dF > 0.0)
                                {
                                    // Example: dF = 3 and dL = 4 give 1.5 − 1 = 0.5, then 1 −
                                    // 0.125 = 0.875, so mu becomes 0.875·mu. A ratio dF/dL of 1
                                    // gives 0, which is clamped to minRatio.
                                    double ratio = 2.0 * dF / dL - 1.0;
                                    ratio = 1.0 - ratio * ratio * ratio;
                                    mu *= ratio >= minRatio ? ratio : minRatio;
                                    nu = 2;
                                    // On acceptance, parameters, residuals and error move to the
                                    // new point, and nu resets so the next rejection only doubles
                                    // mu.
                                    param.Copy(newParam);
                                    e.Copy(hx);
                                    p_eL2 = newErrorSq;
                                    successCount++;
                                    stop = 1;
                                }
                            }
                        }

                        if (stop == 0)
                        {
                            // On rejection, mu is multiplied by nu and nu doubles: 2, 4, 8, and so
                            // on. Once nu is 2^30, the shift overflows to a negative value and the
                            // search ends with -4.
                            mu *= nu;
                            int nu2 = nu << 1;
                            if (nu2 <= nu)
                            {
                                stop = -4;
                            }
                            else
                            {
                                nu = nu2;
                                // Restoring the undamped diagonals makes the next trial add the
                                // larger mu to the original values.
                                RestoreDiagUjVi();
                            }
                        }
                    }

                    // This runs after each iteration's trials, so -5 replaces an accepted step's
                    // 1.
                    if (p_eL2 <= eps3_sq)
                        stop = -5;

                    iterCount++;
                }

                if (stop == 0)
                    stop = -6;

                result = stop;
            }
            catch
            {
                // Any exception, including one thrown by an overridden hook, ends Optimize with
                // -100.
                result = -100;
            }
            return result;
        }

        private void ComputeJac(VectorD param)
        {
            // The index is walked camera by camera. An exception from ComputeJacAB for one pair is
            // swallowed, so that pair keeps whatever its jacA and jacB blocks then hold.
            for (int j = 0; j < nbCam; j++)
            {
                int count = idxij.GetElementsInCol(j, rcidxs, rcsubs);
                for (int n = 0; n < count; n++)
                {
                    try
                    {
                        int idx = rcidxs[n];
                        int i = rcsubs[n];
                        ComputeJacAB(param, i, j, jacA[idx], jacB[idx]);
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void ComputeYij()
        {
            // Clearing first leaves Y zero for pairs with a fixed camera, which the loop skips.
            foreach (MatrixD y in Y)
                y.Clear();

            for (int i = 0; i < nbPts; i++)
            {
                int count = idxij.GetElementsInRow(i, rcidxs, rcsubs);
                for (int n = 0; n < count; n++)
                {
                    if (rcsubs[n] >= firstValidCam)
                    {
                        int idx = rcidxs[n];
                        W[idx].Mult(V_1[i], Y[idx]);
                    }
                }
            }
        }

        private void ComputeSjk_ej(MatrixD S, VectorD E)
        {
            // Each S block sums −Y_ij W_ikᵀ over points i seen by camera j. The min/max column
            // test rejects a point's row before GetIndexOf confirms that camera k also sees it.
            MatrixD sum = new MatrixD(nbParamByCam, nbParamByCam);
            MatrixD product = new MatrixD(nbParamByCam, nbParamByCam);
            int pointsStart = nbCam * nbParamByCam;
            E.Fill(0.0);

            for (int j = firstValidCam; j < nbCam; j++)
            {
                int count = idxij.GetElementsInCol(j, rcidxs, rcsubs);
                for (int k = firstValidCam; k < nbCam; k++)
                {
                    sum.Clear();
                    for (int n = 0; n < count; n++)
                    {
                        int idx = rcidxs[n];
                        int i = rcsubs[n];
                        int minCol = idxij.GetMinMatrixColIndexInRow(i);
                        int maxCol = idxij.GetMaxMatrixColIndexInRow(i);
                        if (k >= minCol && k <= maxCol)
                        {
                            int idxK = idxij.GetIndexOf(i, k);
                            if (idxK >= 0)
                            {
                                Y[idx].AxBT(W[idxK], product);
                                sum.Sub(product);
                            }
                        }
                    }
                    if (j == k)
                        sum.Add(U[j]);

                    S.PutSubMatrix(sum, j * nbParamByCam, k * nbParamByCam);
                }

                // E_j starts from −Σ_i Y_ij eb_i; the camera gradient from eab is added after
                // that.
                int eStart = j * nbParamByCam;
                for (int n = 0; n < count; n++)
                {
                    int idx = rcidxs[n];
                    int i = rcsubs[n];
                    Y[idx].SubMult(eab, pointsStart + i * nbParamByPt, E, eStart);
                }
                E.Add(eStart, nbParamByCam, eab, j * nbParamByCam);
            }
        }

        private void SaveDiagOfUjVi()
        {
            // U diagonals of non-fixed cameras are packed from position 0, while V diagonals start
            // at nbCam × nbParamByCam, the point offset of eab.
            int j = firstValidCam;
            int pos = 0;
            while (j < nbCam)
            {
                U[j].GetDiag((double[])diagUV, pos);
                j++;
                pos += nbParamByCam;
            }
            int i = 0;
            pos = nbParamByCam * nbCam;
            while (i < nbPts)
            {
                V[i].GetDiag((double[])diagUV, pos);
                i++;
                pos += nbParamByPt;
            }
        }

        private void RestoreDiagUjVi()
        {
            // The layout must match SaveDiagOfUjVi exactly, or the wrong values would be restored.
            int j = firstValidCam;
            int pos = 0;
            while (j < nbCam)
            {
                U[j].SetDiag((double[])diagUV, pos);
                j++;
                pos += nbParamByCam;
            }
            int i = 0;
            pos = nbParamByCam * nbCam;
            while (i < nbPts)
            {
                V[i].SetDiag((double[])diagUV, pos);
                i++;
                pos += nbParamByPt;
            }
        }

        private void ComputeUj_eaj()
        {
            // U_j = Σ A_ijᵀA_ij, and ea_j gains A_ijᵀ e over each point seen by camera j. A pair's
            // residual slice starts at idx × nbEquaByPt, so residual order must follow idxij's
            // storage order.
            MatrixD product = new MatrixD(nbParamByCam, nbParamByCam);
            foreach (MatrixD u in U)
                u.Clear();

            for (int j = 0; j < nbCam; j++)
            {
                int count = idxij.GetElementsInCol(j, rcidxs, rcsubs);
                int eaStart = j * nbParamByCam;
                for (int n = 0; n < count; n++)
                {
                    int idx = rcidxs[n];
                    jacA[idx].ATxA(product);
                    U[j].Add(product);
                    jacA[idx].AddATxV((double[])e, idx * nbEquaByPt, (double[])eab, eaStart);
                }
            }
        }

        private void ComputeVi_ebi()
        {
            // V_i = Σ B_ijᵀB_ij, and eb_i gains B_ijᵀ e over each camera seeing point i, written
            // at the point's offset in eab.
            MatrixD product = new MatrixD(nbParamByPt, nbParamByPt);
            foreach (MatrixD v in V)
                v.Clear();

            for (int i = 0; i < nbPts; i++)
            {
                int count = idxij.GetElementsInRow(i, rcidxs, rcsubs);
                int ebStart = nbCam * nbParamByCam + i * nbParamByPt;
                for (int n = 0; n < count; n++)
                {
                    int idx = rcidxs[n];
                    jacB[idx].ATxA(product);
                    V[i].Add(product);
                    jacB[idx].AddATxV((double[])e, idx * nbEquaByPt, (double[])eab, ebStart);
                }
            }
        }

        private void ComputeWij()
        {
            // W_ij = A_ijᵀ B_ij is computed only for non-fixed cameras; the other blocks stay
            // cleared.
            foreach (MatrixD w in W)
                w.Clear();

            for (int i = 0; i < nbPts; i++)
            {
                int count = idxij.GetElementsInRow(i, rcidxs, rcsubs);
                for (int n = 0; n < count; n++)
                {
                    if (rcsubs[n] >= firstValidCam)
                    {
                        int idx = rcidxs[n];
                        jacA[idx].ATxB(jacB[idx], W[idx]);
                    }
                }
            }
        }

        #region Méthodes à surcharger
        protected virtual void BuildFirstParamVector()
        {
            // This allocates nvar entries, camera blocks first and then point blocks, matching
            // PointsStartParamIndex.
            param = new VectorD(nbCam * nbParamByCam + nbPts * nbParamByPt);
        }

        protected virtual bool IsPointInCam(int nuPoint, int nucam)
        {
            // The base hook returns false for every pair, so without an override Init finds no
            // visible pair.
            return false;
        }

        protected virtual void Get_x(VectorD param, VectorD x)
        {
            if (xCanChange || !xAlreadyLoaded)
            {
                // Entry k's measurement goes to x at k × nbEquaByPt, the slice Evaluate and the
                // gradient helpers also use.
                for (int k = 0; k < nvis; k++)
                    Get_x(idxij.I[k], idxij.J[k], x, k * nbEquaByPt);
                xAlreadyLoaded = true;
            }
        }

        protected virtual void Get_x(int i, int j, VectorD x, int k)
        {
        }

        protected virtual void PrepareToEvaluate(VectorD param)
        {
        }

        protected virtual void Evaluate(VectorD param, VectorD hx)
        {
            // Each pair's prediction lands in the same slice as its measurement, so e = x - hx
            // lines up pair by pair.
            for (int k = 0; k < nvis; k++)
                Evaluate(param, idxij.I[k], idxij.J[k], hx, k * nbEquaByPt);
        }

        protected virtual void Evaluate(VectorD param, int i, int j, VectorD hx, int k)
        {
        }

        protected virtual void ComputeJacAB(VectorD param, int i, int j, MatrixD jacA, MatrixD jacB)
        {
        }

        protected virtual void DoAfterOptimize(VectorD param)
        {
        }
        #endregion
    }
}
