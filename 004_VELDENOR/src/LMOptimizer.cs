using System;

namespace VELDENOR
{
    /// <summary>
    /// Accomplish Levenberg-Marquardt non linear optimization.
    /// Class must be subclassed to define 
    /// the method that must have many arguments
    /// and method to compute partial derivatives that may
    /// be defined analytically
    /// </summary>
    public class LMOptimizer
    {
        /// <summary>
        /// The fit works in mfit×mfit leading blocks; covsrt expands the results back to the ma×ma
        /// layout.
        /// </summary>
        private MatrixD alphaMat;
        private MatrixD covarMat;
        private MatrixD onedaMat;
        private double[][] alpha;
        private double[][] covar;
        private VectorD theParam;
        private VectorD atry;    // param try
        private VectorD beta;
        private VectorD da;
        /// <summary>
        /// Filled by Evaluate for all ma parameters, including the fixed ones.
        /// </summary>
        protected VectorD dyda;  // partial derivatives

        protected double chisq;
        protected double ochisq;

        /// <summary>
        /// Must be set before Optimize; the nbParam-only constructor leaves it at 0, so chisq sums
        /// nothing.
        /// </summary>
        protected int ndata;     // nb data point
        protected int ma;        // nb param
        protected int mfit;      // nb optimized param
        protected int nbIterStagnante;
        protected int iterCount;
        protected int successCount;

        protected bool[] ia;     // if true param value index j is optimized, else stay constant 
                                 // at that in param vect
        private bool[] localia;  // constructor created and used
        protected bool success;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="nbPts">nb time points</param>
        /// <param name="param">parameter vector</param>
        /// <param name="theIA">which parameter are optimized</param>
        public LMOptimizer(int nbPts, VectorD param, bool[] theIA, MatrixD extCovarMat, MatrixD extAlphaMat) // with full choice
        {
            ndata = nbPts;
            // The vector is shared, not copied, and the fit updates it in place.
            theParam = param;
            ma = theParam.Dim;
            Init(theIA, extCovarMat, extAlphaMat);
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="nbPts">nb time points</param>
        /// <param name="param"></param>
        public LMOptimizer(int nbPts, VectorD param)   // all param fitted, create all matrix
        {
            ndata = nbPts;
            theParam = param;
            ma = theParam.Dim;
            Init(null, null, null);
        }

        /// <summary>
        ///constructor
        /// </summary>
        /// <param name="nbPts">nb time points</param>
        /// <param name="nbParam">nb param to optimize</param>
        public LMOptimizer(int nbPts, int nbParam)   // all param fitted, create all matrix
        {
            ndata = nbPts;
            theParam = new VectorD(nbParam);
            ma = nbParam;
            Init(null, null, null);
        }

        /// <summary>
        /// Create minimal conditions to compute ComputeFirstChisq()
        /// </summary>
        /// <param name="nbParam">nb param of the model</param>
        public LMOptimizer(int nbParam)   // all param fitted, create all matrix
        {
            theParam = new VectorD(nbParam);
            ma = nbParam;
            Init(null, null, null);
        }

        /// <summary>
        /// A null theIA fits all parameters; external matrices must be at least ma×ma.
        /// </summary>
        private void Init(bool[] theIA, MatrixD extCovarMat, MatrixD extAlphaMat)
        {
            if ((ia = theIA) == null)
            {
                localia = ia = new bool[ma];
                for (int i = 0; i < ma; i++)
                    ia[i] = true;

            }
            atry = new VectorD(ma);
            beta = new VectorD(ma);
            da = new VectorD(ma);
            dyda = new VectorD(ma);
            if ((covarMat = extCovarMat) == null)
                covarMat = new MatrixD(ma, ma);
            covar = (double[][])covarMat;
            if ((alphaMat = extAlphaMat) == null)
                alphaMat = new MatrixD(ma, ma);
            alpha = (double[][])alphaMat;
        }

        /// <summary>
        /// Out-of-range indices are ignored; changing ia between Optimize calls changes mfit on the
        /// next start.
        /// </summary>
        public void FixParam(int nuParam, bool optimize)
        {
            if (nuParam >= 0 && nuParam < ma)
                ia[nuParam] = optimize;
        }

        public bool Success
        {
            get { return success; }
        }

        public double Chisq
        { get { return chisq; } set { chisq = value; } }

        public virtual double Residue
        {
            get { return Math.Sqrt(chisq / ndata); }
        }


        public VectorD Param
        { get { return theParam; } set { theParam = value; } }

        public int NbPts
        {
            get { return ndata; }
            set { ndata = value; }
        }

        public virtual void ComputeFirstChisq()
        {
            chisq = 0.0;
            for (int index = 0; index < ndata; index++)
            {
                double yi = ComputeY(index);
                double one_over_sigma2 = Get_1surSigma2(index);
                double dy = Get_yi(index) - yi;
                chisq += dy * dy * one_over_sigma2;
            }
        }

        /// <summary>
        /// -1 selects the defaults: limit 0.01, 30 iterations and 0 stagnant steps.
        /// </summary>
        public int Optimize()
        {
            return Optimize(-1.0, -1, -1);
        }

        public int Optimize(double limit, int nbMaxIter, int nbMaxIterStagnante)
        {
            // A negative lambda tells mrqmin to initialise: it counts mfit, sets lambda to 0.001
            // and computes the first chisq.
            double alambda = -1.0;
            Errors retVal;

            nbIterStagnante = 0;
            iterCount = 0;
            successCount = 0;
            if (limit < 0.0)
                limit = 0.01;
            if (nbMaxIter < 0)
                nbMaxIter = 30;
            if (nbMaxIterStagnante < 0)
                nbMaxIterStagnante = 0;
            // Initialisation failure (a singular system) returns 0 successes without iterating.
            if (mrqmin(ref alambda) != 0)
                return 0;

            do
            {
                double localChisq = chisq;
                success = false;
                retVal = mrqmin(ref alambda);
                if (retVal == 0)
                {
                    iterCount = iterCount + 1;
                    if (chisq < localChisq)
                    {
                        // Stagnation is counted only on improving steps smaller than limit; a
                        // rejected step counts neither.
                        if (Math.Abs(localChisq - chisq) < limit)
                            nbIterStagnante = nbIterStagnante + 1;
                        successCount = successCount + 1;
                        success = true;
                    }
                }
            }
            while (retVal == 0 && !IsEndConditionFound(nbMaxIter, nbMaxIterStagnante));
            // A lambda of 0 makes mrqmin produce the final covariance and alpha in full ma layout,
            // then call DoAfterOptimize.
            alambda = 0.0;
            mrqmin(ref alambda);

            return successCount;
        }

        // private members
        private Errors mrqmin(ref double alambda)
        {
            double[][] onedaArray;
            int k;
            if (alambda < 0.0)
            {
                mfit = 0;
                for (int j = 0; j < ma; j++)
                    if (ia[j]) mfit++;
                onedaMat = new MatrixD(mfit, 1);
                alambda = 0.001;
                mrqcof(theParam, alpha, beta);
                ochisq = chisq;
                atry.Copy(theParam);
            }
            onedaArray = (double[][])onedaMat;
            for (int j = 0; j < mfit; j++)
            {
                for (k = 0; k < mfit; k++) covar[j][k] = alpha[j][k];
                // Marquardt scaling: the diagonal is multiplied by 1+λ, so λ=0.001 turns 50 into
                // 50.05.
                covar[j][j] = alpha[j][j] * (1.0 + alambda);
                onedaArray[j][0] = beta[j];
            }

            // Solves for the step da; covar is overwritten by the inverse, which at λ=0 is the
            // covariance.
            GaussJordan gj = new GaussJordan(covarMat, mfit, onedaMat, 1);

            if (gj.Error != 0)
                return gj.Error;
            for (int j = 0; j < mfit; j++) da[j] = onedaArray[j][0];
            if (alambda == 0.0)
            {
                covsrt(covarMat);
                covsrt(alphaMat);
                DoAfterOptimize(theParam);
                return Errors.NoError;
            }
            int l;
            k = 0;
            for (l = 0; l < ma; l++)
                if (ia[l]) atry[l] = theParam[l] + da[k++];
            // Trial values are computed into covar and da as scratch, and are copied into alpha
            // and beta only when accepted.
            mrqcof(atry, covar, da);
            if (chisq < ochisq)
            {
                // An accepted step moves toward Gauss-Newton (λ/10); a rejected one moves toward
                // gradient descent (λ×10) and restores chisq.
                alambda *= 0.1;
                ochisq = chisq;
                for (int j = 0; j < mfit; j++)
                {
                    for (int kk = 0; kk < mfit; kk++) alpha[j][kk] = covar[j][kk];
                    beta[j] = da[j];
                }
                theParam.Copy(atry);
            }
            else
            {
                alambda *= 10.0;
                chisq = ochisq;
            }
            return Errors.NoError;

        } // end function

        /// <summary>
        /// Builds the lower triangle of alpha (JᵀWJ) and beta (JᵀW·dy) over the fitted parameters
        /// only, then mirrors it.
        /// </summary>
        protected virtual void mrqcof(VectorD param, double[][] anAlphaMat, VectorD aBetaVect)
        {
            int i,j,k,l,m;
            //Initialize (symmetric) alpha, beta

            for (j = 0; j < mfit; j++)
            {
                for (k = 0; k <= j; k++) anAlphaMat[j][k] = 0.0;
                 aBetaVect[j] = 0.0;
            }
            chisq = 0.0;
            PrepareToEvaluate(param);
            for (i = 0; i < ndata; i++ )
            {
                // Evaluate the partial derivatives
                double ymod = Evaluate(i,param,dyda);
                double wt;
                double one_over_sigma2 = Get_1surSigma2(i);
                double sig2i = one_over_sigma2;
                double dy = Get_yi(i) - ymod;
                // j and k index the compacted fitted set, while l and m index all ma parameters.
                for (j = 0, l = 0;  l < ma; l++)
                {
                    if (ia[l])
                    {
                        wt = dyda[l] * sig2i;
                        for (k = 0, m = 0; m <= l; m++)
                        {
                            if (ia[m])
                                anAlphaMat[j][k++] += wt * dyda[m];
                        }
                        aBetaVect[j++] += dy * wt;
                    }
                }
                chisq += dy * dy * sig2i;
            }
            for (j = 1; j < mfit; j++)
                for (k = 0; k < j; k++)
                    anAlphaMat[k][j] = anAlphaMat[j][k];
        }

        /// <summary>
        /// Zeros the rows and columns of fixed parameters, then moves each fitted k×k entry to its
        /// original index, working backwards so none is overwritten.
        /// </summary>
        private void covsrt(MatrixD covarMat)
        {
            for (int i = mfit; i < ma; i++)
            {
                for (int j = 0; j <= i; j++)
                    covarMat[i, j] = covarMat[j, i] = 0.0;
            }
            int k = mfit-1;
            for (int j = ma - 1; j >= 0; j--)
            {
                if (ia[j])
                {
                    covarMat.SwapColumns(k, j);
                    covarMat.SwapRows(k, j);
                    k--;
                }
            }

        }


        // virtual methods that must be subclassed in derived class
        protected virtual double ComputeY(int index)
        {
            return 0.0;
        }

        protected virtual void PrepareToEvaluate(VectorD param)
        {
        }

        protected virtual void DoAfterOptimize(VectorD param)
        {
        }

        /// <summary>
        ///  member function to evaluate the expected y (ymod or yi) and partial derivatives in the case
        ///  it would not be possible to compute an analytical expression of the partial derivatives. 
        ///  - dyda is filled with the partial derivatives computed numerically in this method
        ///  - return the value of the expected y.
        ///  This method may be overridden to compute specifically the  partial derivative. 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="param"></param>
        /// <param name="dyda"></param>
        /// <returns></returns>
        protected virtual double Evaluate(int index, VectorD param, VectorD dyda)
        {
            // Forward difference with step max(1e-4·|p|, 1e-6); p=200 gives a step of 0.02. The
            // parameter is restored after each step.
            double stepSize, firstParamValue, secondYValue;
            double retVal=0;

            retVal = EvaluateY(index, param);
            for (int i = 0; i < ma; i++)
            {
                // local numerical computation of the partial derivatives
                stepSize = Math.Max(Math.Abs(0.0001 * param[i]), 1.0E-6);
                firstParamValue = param[i];
                param[i] += stepSize;
                secondYValue = EvaluateY(index, param); // compare with previously computed value
                dyda[i] = (secondYValue-retVal)  / stepSize;
                param[i] = firstParamValue;
            }
            return retVal;
        }

        protected virtual double EvaluateY(int index, VectorD param)
        {
            return 0.0;
        }

        protected virtual double Get_yi(int index)
        {
            return 0.0;
        }
        protected virtual double Get_1surSigma2(int index)
        {
            return 1.0;
        }

        protected virtual bool IsEndConditionFound(int nbMaxIter, int nbMaxIterStagnante)
        {
            // Stops only when strictly more than the limit: 30 allows 31 iterations, and 0
            // stagnant steps stops at the first.
            return (iterCount > nbMaxIter || nbIterStagnante > nbMaxIterStagnante);
        }
    }
}
