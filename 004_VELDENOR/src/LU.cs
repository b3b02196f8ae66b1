using System;

/**
* **************************
* LU.cs : gère les operations de base sur les matrices triangulaires (LU) en double
* Matrix must be SQUARE !
*
*/
namespace VELDENOR
{
  /// <summary>
  /// Crout LU decomposition with implicit scaled partial pivoting, done in place: the matrix passed
  /// in is overwritten with L and U.
  /// </summary>
  public class LU
  {
    private double[][] a;
    private int n; // dimension de la matrice
    private int[] indx; // pour échange de lignes
    private double d;
    private bool success; // true si l'inversion a marché

    public LU(MatrixD mat)
    {
      double big, dum, sum, temp;
      a = (double[][])mat;
      n = mat.Rows;
      int i, j, k, imax = 0;

      double[] vv = new double[n];
      indx = new int[n];

      d = 1.0;

      for (i = 0; i < n; i++) // pour chaque ligne, on cherche son vecteur de poids renormalise à 1.0
      {
        big = 0.0;
        for (j = 0; j < n; j++) // on cherche le max de la ligne i de la matrice a
        {
          if ((temp = Math.Abs(a[i][j])) > big)
            big = temp;
        }
        // A zero row leaves success false and indx incomplete, so the instance must not be used to
        // solve.
        if (big == 0.0)
          return; //Singular matrix in routine ludcmp
        // Each row is scaled by its largest magnitude so pivot choice does not depend on the row's
        // overall size.
        vv[i] = 1.0 / big;
      }

      for (j = 0; j < n; j++) // pour chaque colonne
      {
        for (i = 0; i < j; i++) // pour les valeurs au dessus de la diagonale
        {
          sum = a[i][j];
          for (k = 0; k < i; k++)
            sum -= a[i][k] * a[k][j];
          a[i][j] = sum;
        }

        big = 0.0; // pour la diagonale et les valeurs au dessous
        for (i = j; i < n; i++)
        {
          sum = a[i][j];
          for (k = 0; k < j; k++)
            sum -= a[i][k] * a[k][j];
          a[i][j] = sum;
          // The >= keeps the last row tying for the largest scaled value as pivot.
          if ((dum = vv[i] * Math.Abs(sum)) >= big) // recherche d'une ligne avec le max de poids réajusté 
          {
            big = dum;
            imax = i;
          }
        }


        if (j != imax) // if imax != j
        {
          for (k = 0; k < n; k++) // swap line, k stand for column
          {
            dum = a[imax][k];
            a[imax][k] = a[j][k];
            a[j][k] = dum;
          }
          d = -d; // sign of determinant changes
          // The scale factor moves with the row that leaves position j; row j's factor is not
          // needed any more.
          vv[imax] = vv[j];
        }

        indx[j] = imax;
        // A zero pivot is replaced by the smallest positive double, so a singular matrix still
        // reports success and gives huge values.
        if (a[j][j] == 0) // division by zero during new vector computation for a, prevents
          a[j][j] = double.Epsilon;
        // j never equals n inside the loop, so this block always runs.
        if (j != n) // update a from column j with a new vector
        {
          dum = 1.0 / (a[j][j]);
          for (i = j + 1; i < n; i++) a[i][j] *= dum;
        }
      }

      success = true; // everything should be fine.
    } // fin du constructeur

    public bool Success { get { return success; } }

    /// <summary>
    /// b is permuted with indx and overwritten with the solution; the factors are kept, so one LU
    /// serves many right-hand sides.
    /// </summary>
    public void Solve(VectorD b)
    {
      int i;
      int ii = -1;

      for (i = 0; i < n; i++) // When ii is set to a non-negative value, it will become the
      { // index of the first nonvanishing element of b. We
        int ip = indx[i];// do the forward substitution. The only new
        double sum = b[ip];// wrinkle is to unscramble the permutation as we go.
        b[ip] = b[i];
        // Leading zeros of b are skipped, which saves work when b begins with zeros, as unit
        // columns do.
        if (ii >= 0)
        {
          int j;
          for (j = ii; j <= i - 1; j++)
            sum -= a[i][j] * b[j];
        }
        else if (sum != 0.0)
          ii = i; // A nonzero element was encountered, so from now on we
        b[i] = sum; // will have to do the sums in the loop above.
      }
      for (i = n - 1; i >= 0; i--) // Now we do the backsubstitution.
      {
        double sum = b[i];
        for (int j = i + 1; j < n; j++)
          sum -= a[i][j] * b[j];
        b[i] = sum / a[i][i]; // Store a component of the solution vector X.
      }
    }

    public static bool Solve(MatrixD mat, VectorD b)
    {
      LU tmpLU = new LU(mat);
      if (tmpLU.success) // we don't solve if decomposition didn't succeed !
        tmpLU.Solve(b);
      return tmpLU.success;
    }

    public static bool Solve(MatrixD mat, VectorD b, VectorD x)
    {
      LU tmpLU = new LU(mat);
      if (tmpLU.success) // we don't solve if decomposition didn't succeed !
      {
        x.Copy(b);
        tmpLU.Solve(x);
      }

      return tmpLU.success;
    }

    public static double Determinant(MatrixD mat)
    {
      LU tmpLU = new LU(mat);
      if (tmpLU.success)
        return tmpLU.Determinant();
      // NaN only flags a zero row; a zero pivot still gives a determinant near zero.
      return double.NaN;
    }

    public double Determinant()
    {
      // d holds plus or minus one from the row swaps, times the product of U's diagonal.
      double det = d;
      for (int j = 0; j < n; j++) det *= a[j][j];
      return det;
    }

    public static bool Inverse(MatrixD mat, MatrixD result)
    {
      LU tmpLU = new LU(mat);
      if (tmpLU.success)
      {
        tmpLU.Inverse2(result);
        return true;
      }
      return false;
    }

    public static MatrixD Inverse(MatrixD mat)
    {
      LU tmpLU = new LU(mat);
      if (tmpLU.success)
        return tmpLU.Inverse();
      return null;
    }

    /// <summary>
    /// Builds the inverse one column at a time by solving against each unit vector.
    /// </summary>
    public MatrixD Inverse()
    {
      int i, j;
      MatrixD y = new MatrixD(n, n);

      VectorD col = new VectorD(n);
      for (j = 0; j < n; j++)
      {
        for (i = 0; i < n; i++)
          col[i] = 0.0;
        col[j] = 1.0;
        Solve(col);
        y.PutColumn(col, j);
      }
      return y;
    }

    /// <summary>
    /// Same as Inverse but writes into a caller-given n by n matrix instead of allocating.
    /// </summary>
    public void Inverse2(MatrixD result)
    {
      int i, j;

      VectorD col = new VectorD(n);
      for (j = 0; j < n; j++)
      {
        for (i = 0; i < n; i++)
          col[i] = 0.0;
        col[j] = 1.0;
        Solve(col);
        result.PutColumn(col, j);
      }
    }

  } // class LU
} // namespace VELDENOR
