using System;

/**
* **************************
* LUS.cs : gère les operations de base sur les matrices triangulaires (LU) en float
* Matrix must be SQUARE !
*
*/
namespace VELDENOR
{
  /// <summary>
  /// Single-precision copy of LU with the same in-place overwriting of the matrix passed in.
  /// </summary>
  public class LUS
  {
    private float[][] a;
    private int n; // dimension de la matrice
    private int[] indx; // pour échange de lignes
    private float d;
    private bool success; // true si l'inversion a marché

    public LUS(MatrixS mat)
    {
      float big, sum, temp;
      a = (float[][])mat;
      n = mat.Rows;
      int i, j, k, imax = 0;
      float dum;

      float[] vv = new float[n];
      indx = new int[n];

      d = 1.0F;

      for (i = 0; i < n; i++) // pour chaque ligne, on cherche son vecteur de poids renormalise à 1.0
      {
        big = 0.0F;
        for (j = 0; j < n; j++) // on cherche le max de la ligne i de la matrice a
        {
          if ((temp = Math.Abs(a[i][j])) > big)
            big = temp;
        }
        // A row of all zeros leaves success false; the float big is compared to the double literal
        // 0.0, which works exactly for zero.
        if (big == 0.0)
          return; //Singular matrix in routine ludcmp
        // Row scaling makes pivot choice independent of each row's magnitude.
        vv[i] = 1.0F / big;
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

        big = 0.0F; // pour la diagonale et les valeurs au dessous
        for (i = j; i < n; i++)
        {
          sum = a[i][j];
          for (k = 0; k < j; k++)
            sum -= a[i][k] * a[k][j];
          a[i][j] = sum;
          // On ties the later row becomes the pivot.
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
          // The displaced row carries its scale factor to its new position.
          vv[imax] = vv[j];
        }

        indx[j] = imax;
        // float.Epsilon is the smallest positive float, so a singular matrix still succeeds with a
        // near-zero pivot and very large results.
        if (a[j][j] == 0) // division by zero during new vector computation for a, prevents
          a[j][j] = float.Epsilon;
        // Always true inside the loop, since j stays below n.
        if (j != n) // update a from column j with a new vector
        {
          dum = 1.0F / (a[j][j]);
          for (i = j + 1; i < n; i++) a[i][j] *= dum;
        }
      }

      success = true; // everything should be fine.
    } // fin du constructeur

    public bool Success { get { return success; } }

    /// <summary>
    /// Overwrites b with the solution, undoing the row permutation during forward substitution.
    /// </summary>
    public void Solve(VectorS b)
    {
      int i;
      int ii = -1;

      for (i = 0; i < n; i++) // When ii is set to a non-negative value, it will become the
      { // index of the first nonvanishing element of b. We
        int ip = indx[i];// do the forward substitution. The only new
        float sum = b[ip];// wrinkle is to unscramble the permutation as we go.
        b[ip] = b[i];
        // Sums start at the first nonzero entry of b, so leading zeros cost nothing.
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
        float sum = b[i];
        for (int j = i + 1; j < n; j++)
          sum -= a[i][j] * b[j];
        b[i] = sum / a[i][i]; // Store a component of the solution vector X.
      }
    }

    public static bool Solve(MatrixS mat, VectorS b)
    {
      LUS tmpLU = new LUS(mat);
      if (tmpLU.success) // we don't solve if decomposition didn't succeed !
        tmpLU.Solve(b);
      return tmpLU.success;
    }

    public static bool Solve(MatrixS mat, VectorS b, VectorS x)
    {
      LUS tmpLU = new LUS(mat);
      if (tmpLU.success) // we don't solve if decomposition didn't succeed !
      {
        x.Copy(b);
        tmpLU.Solve(x);
      }

      return tmpLU.success;
    }

    public static float Determinant(MatrixS mat)
    {
      LUS tmpLU = new LUS(mat);
      if (tmpLU.success)
        return tmpLU.Determinant();
      // NaN is returned only when a whole row is zero.
      return float.NaN;
    }

    public float Determinant()
    {
      // Swap sign times the diagonal product of U; in float this can overflow to infinity sooner
      // than in double.
      float det = d;
      for (int j = 0; j < n; j++) det *= a[j][j];
      return det;
    }

    public static bool Inverse(MatrixS mat, MatrixS result)
    {
      LUS tmpLU = new LUS(mat);
      if (tmpLU.success)
      {
        tmpLU.Inverse2(result);
        return true;
      }
      return false;
    }

    public static MatrixS Inverse(MatrixS mat)
    {
      LUS tmpLU = new LUS(mat);
      if (tmpLU.success)
        return tmpLU.Inverse();
      return null;
    }

    /// <summary>
    /// Each column of the inverse is solved from a unit vector.
    /// </summary>
    public MatrixS Inverse()
    {
      int i, j;
      MatrixS y = new MatrixS(n, n);

      VectorS col = new VectorS(n);
      for (j = 0; j < n; j++)
      {
        for (i = 0; i < n; i++)
          col[i] = 0.0F;
        col[j] = 1.0F;
        Solve(col);
        y.PutColumn(col, j);
      }
      return y;
    }

    /// <summary>
    /// Fills a caller-supplied matrix, which must be n by n, instead of allocating a new one.
    /// </summary>
    public void Inverse2(MatrixS result)
    {
      int i, j;

      VectorS col = new VectorS(n);
      for (j = 0; j < n; j++)
      {
        for (i = 0; i < n; i++)
          col[i] = 0.0F;
        col[j] = 1.0F;
        Solve(col);
        result.PutColumn(col, j);
      }
    }
  } // class LUS
} // namespace VELDENOR
