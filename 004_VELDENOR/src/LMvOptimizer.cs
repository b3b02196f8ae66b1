using System;

namespace VELDENOR
{
  /// <summary>
  /// Fits a model that yields nbEquaByPt values per data point; each point adds its weighted
  /// squared residuals to chisq and its Jacobian rows to alpha and beta.
  /// </summary>
  public class LMvOptimizer : LMOptimizer
  {
    protected int nbEquaByPt;

    private MatrixD Jac; // fonctions modèle à ajuster en chaque point et dérivées partielles leur correspondant
                         // alpha: matrice : somme pour tous les points i : (dérivée identique de la fonction modèle en ce point)
                         // beta: vecteur : somme pour tous les points i : (dérivees identiques de la fonction modèle en ce point * écart entre valeur mesurée et valeur de la fonction modèle)
                         // alpha est utilisée pour produire delta_param (= vecteur de modification des paramètres, avec delta_param = alpha^-1 * beta)
                         // rmq: alpha est une matrice carrée de taille [nb param]*[nb param], alpha^-1 est la matrice inverse de alpha

    public LMvOptimizer(int nbPts, int nbEquaByPt, VectorD param, bool[] theIA, MatrixD extCovarMat, MatrixD extAlphaMat) : base(nbPts, param, theIA, extCovarMat, extAlphaMat)
    {
      this.nbEquaByPt = nbEquaByPt;
      // Jac holds one row per equation and one column per parameter, fixed and fitted alike; it is
      // reused for every point.
      Jac = new MatrixD(nbEquaByPt, param.Dim);
    }

    public LMvOptimizer(int nbPts, int nbEquaByPt, VectorD param) : base(nbPts, param)
    {
      this.nbEquaByPt = nbEquaByPt;
      Jac = new MatrixD(nbEquaByPt, param.Dim);
    }

    public LMvOptimizer(int nbPts, int nbEquaByPt, int nbParam) : base(nbPts, nbParam)
    {
      this.nbEquaByPt = nbEquaByPt;
      Jac = new MatrixD(nbEquaByPt, nbParam);
    }

    public LMvOptimizer(int nbEquaByPt, int nbParam) : base(nbParam)
    {
      this.nbEquaByPt = nbEquaByPt;
      Jac = new MatrixD(nbEquaByPt, nbParam);
    }

    public override void ComputeFirstChisq()
    {
      VectorD ymod = new VectorD(nbEquaByPt);
      VectorD sig2i = new VectorD(nbEquaByPt);
      VectorD dy = new VectorD(nbEquaByPt);
      int i;

      // Uses ComputeY, not Evaluate, so no derivatives are computed here; a subclass must override
      // ComputeY for this chisq to match the one from mrqcof.
      chisq = 0.0;
      for (i = 0; i < ndata; i++)
      {
        ComputeY(i, ymod);
        Get_1surSigma2(i, sig2i);
        Get_yi(i, dy);
        dy.Sub(ymod);
        chisq += dy.NormSq(sig2i);
      }
    }

    protected override void mrqcof(VectorD param, double[][] anAlphaMat, VectorD aBetaVect)
    {
      int i, j, k, l, m;
      double f;
      VectorD ymod = new VectorD(nbEquaByPt);
      VectorD sig2i = new VectorD(nbEquaByPt);
      VectorD dy = new VectorD(nbEquaByPt);

      // Only the lower triangle and diagonal are cleared because only they are accumulated; the
      // upper half is copied in at the end.
      for (j = 0; j < mfit; j++)
      {
        for (k = 0; k <= j; k++)
          anAlphaMat[j][k] = 0.0;
        aBetaVect[j] = 0.0;
      }

      chisq = 0.0;
      PrepareToEvaluate(param); // rend pret à calculer beta et alpha
      for (i = 0; i < ndata; i++) // for each pt
      {
        Evaluate(i, param, ymod, Jac); // calcul de la fonction du modèle en ce pt et calcul de ses derivees adequates en ce pt
        Get_1surSigma2(i, sig2i); // fait du pt pour les mesures: calcul de 1/sigma carré: précision sur une mesure (supposée constante ici au cours d'une mesure)
        Get_yi(i, dy); // Mesure
        dy.Sub(ymod); // différence entre la mesure et la valeur calculée pour le point

        // j counts fitted parameters only, so alpha and beta are packed mfit by mfit; with ia =
        // {true,false,true}, parameter 2 lands in row 1.
        for (j = 0, l = 0; l < ma; l++) // for each param
        {
          if (ia[l]) // si ia[l]==true alors le param l est ajusté
          {
            for (int k2 = 0; k2 < nbEquaByPt; k2++)
            {
              f = Jac[k2][l] * sig2i[k2]; // jacobien corrige par la précison
              // Stopping at m <= l fills only the lower triangle; k is the packed column index of
              // fitted parameter m.
              for (k = 0, m = 0; m <= l; m++) // for each param up to l
              {
                if (ia[m]) // si true alors ca tourne
                  anAlphaMat[j][k++] += f * Jac[k2][m]; // ici on calcul directement alpha
              }
              aBetaVect[j] += dy[k2] * f; // ici on calcul directement beta
            }
            j++;
          }
        }

        chisq += dy.NormSq(sig2i); // coefficient du chisq en ce point
      }

      // Mirrors the lower triangle into the upper so the solver sees a full symmetric matrix.
      for (j = 1; j < mfit; j++) // symetrisation de alpha
      {
        for (k = 0; k < j; k++)
          anAlphaMat[k][j] = anAlphaMat[j][k];
      }
    }

    protected virtual void ComputeY(int index, VectorD ymod)
    {
      double[] ymod1 = (double[])ymod;
      for (int i = 0; i < nbEquaByPt; i++)
      {
        ymod1[i] = 0.0;
      }
    }

    // compute y and derivatives dy_dp
    protected virtual void Evaluate(int index, VectorD param, VectorD ymod, MatrixD jac)
    {
      const double equaEps = 1.0e-4;
      double del, param_j;
      VectorD ymod1 = new VectorD(nbEquaByPt);

      EvaluateY(index, param, ymod);
      for (int j = 0; j < ma; j++) // for jth param
      {
        // Forward-difference step relative to the parameter, floored at 1e-6 so a zero parameter
        // still moves; for param 250 the step is 0.025.
        del = Math.Max(Math.Abs(equaEps * param[j]), 1.0e-6); // small step for derivation
        param_j = param[j]; // save actual value
        param[j] += del; // increment actual value
        // Every parameter is differentiated, even those with ia false, since Jac columns are
        // indexed by the full parameter number.
        EvaluateY(index, param, ymod1); // compute for this j param the function
        ymod1.Sub(ymod); // difference between this param increment estimation and the actual.
        for (int k = 0; k < nbEquaByPt; k++)
        {
          jac[k][j] = ymod1[k] / del; // compute the Jacobean for this parameter
        }
        // Restoring the saved value matters because param is the caller's vector and is changed in
        // place.
        param[j] = param_j; // replace the actual value
      }
    }

    protected virtual void EvaluateY(int index, VectorD param, VectorD ymod)
    {
      double[] ymod1 = (double[])ymod;
      for (int i = 0; i < nbEquaByPt; i++)
      {
        ymod1[i] = 0.0;
      }
    }

    protected virtual void Get_yi(int index, VectorD y)
    {
      double[] y1 = (double[])y;
      for (int i = 0; i < nbEquaByPt; i++)
      {
        y1[i] = 0.0;
      }
    }

    /// <summary>
    /// Default weights of 1 make chisq a plain sum of squared residuals.
    /// </summary>
    protected virtual void Get_1surSigma2(int index, VectorD sigma)
    {
      double[] sigma1 = (double[])sigma;
      for (int i = 0; i < nbEquaByPt; i++)
      {
        sigma1[i] = 1.0;
      }
    }
  }
}
