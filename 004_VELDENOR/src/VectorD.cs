using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace VELDENOR
{
    /// <summary>
    /// Representation d'un vecteur  de taille n
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class VectorD
    {
        /// <summary>
        /// contient les coordonnées du vecteur
        /// </summary>
        protected double[] V;

        /// <summary>
        /// Constructeur de vecteur eventuellement vide.
        /// </summary>
        ///<param name="dim">taille du vecteur</param>
        public VectorD(int dim)
        {
            V = new double[dim];
        }

        /// <summary>
        /// Constructeur de vecteur encapsulant le vecteur.
        /// </summary>
        /// <param name="v">Vecteur de dimension n.</param>
        public VectorD(double[] v)
        {
            // This stores the caller's array itself, with no copy, so later changes to the array
            // show up in the vector.
            V = v;
        }

        /// <summary>
        /// Constructeur de vecteur rempli avec un scalaire.
        /// </summary>
        /// <param name="dim">taille du vecteur</param>
        /// <param name="value">scalaire</param>
        public VectorD(int dim, double value)
        {
            V = new double[dim];
            Fill(value);
        }

        /// <summary>
        /// Constructeur de vecteur rempli avec un tableau
        /// de double.
        /// </summary>
        /// <param name="noObj">Pas d'objet utilise seulement pour avoir une methode non ambigue.
        /// <c>noObj</c> doit être nulle</param>
        /// <param name="values">tableau de double de valeurs</param>
        /// <example>
        /// <code>
        /// double[] v = {3,4,2};
        /// VectorD v1=new VectorD(null,v);
        /// </code>
        /// </example>
        public VectorD(object noObj, params double[] values)
        {
            // This copies the values, unlike the double[] constructor. The unused first parameter
            // is there only so the call can be told apart from that overload.
            V = new double[values.Length];
            for (var i = 0; i < values.Length; i++)
            {
                V[i] = values[i];
            }
        }

        /// <summary>
        /// Constructeur du vecteur nul de l'espace (dimension 3).
        /// </summary>
        public VectorD() : this(3)
        {
        }

        /// <summary>
        /// Constructeur d'un vecteur de dimension 3.
        /// </summary>
        /// <param name="x">composant X</param>
        /// <param name="y">composant Y</param>
        /// <param name="z">composant Z</param>
        public VectorD(double x, double y, double z)
        {
            V = new[] { x, y, z };
        }

        /// <summary>
        /// Constructeur par  copie d'une matrice
        /// </summary>
        /// <param name="m">Matrice dont les composants seront copies dans le vecteur
        /// ligne par ligne.</param>
        public VectorD(MatrixD m)
        {
            // The matrix is flattened row by row: element (r,c) goes to r*cols + c. Example: a 2x3
            // matrix puts (1,0) at index 3.
            var M = (double[][]) m;
            var rows = m.Rows;
            var cols = m.Columns;
            V = new double[rows * cols];
            for (var rowCount = 0; rowCount < rows; rowCount++)
                for (var colCount = 0; colCount < cols; colCount++)
                    V[rowCount * cols + colCount] = M[rowCount][colCount];
        }

        /// <summary>
        ///  Dimension du vecteur (N)
        /// </summary>
        public int Dim => V.Length;

        /// <summary>
        /// Accede aux composants du vecteur en lecture/ecriture
        /// </summary>
        /// <param name="i">Indice d'un composant compris entre 0 et Dim-1</param>
        /// <returns> le composant indice i</returns>
        public double this[int i]
        {
            get => V[i];
            set => V[i] = value;
        }

        /// <summary>
        /// ordonnée X d'un point quelconque.
        /// </summary>
        public virtual double X
        {
            get => V[0];
            set => V[0] = value;
        }

        /// <summary>
        /// ordonnée Y d'un point quelconque.
        /// </summary>
        public virtual double Y
        {
            get => V[1];
            set => V[1] = value;
        }

        /// <summary>
        /// ordonnée Z d'un point quelconque.
        /// </summary>
        public virtual double Z
        {
            get => V[2];
            set => V[2] = value;
        }

        /// <summary>
        /// ordonnée W d'un point quelconque.
        /// </summary>
        public virtual double W
        {
            get => V[3];
            set => V[3] = value;
        }

        /// <summary>
        /// cast implicite en double[]
        /// </summary>
        /// <param name="v">vecteur object à convertir implicitement en double[]</param>
        /// <returns>Le tableau encapsule dans le vecteur.</returns>
        public static implicit operator double[](VectorD v)
        {
            // This returns the internal array itself, so writing into the result changes the
            // vector.
            return v.V;
        }

        /// <summary>
        /// Inverse du vecteur
        /// </summary>
        public VectorD Inverse
        {
            get
            {
                var newVect = new VectorD(V.Length);
                for (var i = 0; i < V.Length; i++)
                    newVect[i] = (V[i] == 0) ? 0 : (1 / V[i]);
                return newVect;
            }
        }

        /// <summary>
        /// Norme du vecteur au carré.
        /// </summary>
        public double Square => NormSq();

        /// <summary>
        /// Copie un nouveau tableau pour remplacer les composants du vecteur.
        /// </summary>
        /// <param name="values">tableau de valeurs à copier</param>
        /// <example>
        /// <code>
        /// VectorS v = new VectorS(1,2,3)
        /// double[] values = {4,5,6};
        /// v.CopyFrom(values);
        /// v.CopyTo(values);
        /// </code>
        /// </example>
        public void CopyFrom(double[] values)
        {
            for (var i = 0; i < V.Length; i++) V[i] = values[i];
        }

        /// <summary>
        /// Converti le vecteur pour le rendre compatible avec les procédures en float
        /// </summary>
        /// <param name="values">tableau de float</param>
        public void CopyTo(float[] values)
        {
            for (var i = 0; i < V.Length; i++) values[i] = (float) V[i];
        }

        /// <summary>
        /// Effectue une copie intégrale du vecteur.
        /// </summary>
        /// <returns>Une copie intégrale du vecteur.</returns>
        /// <example>
        /// <code>
        /// VectorS v1 = new VectorS(3,4,5);
        /// VectorS v2 = v1.Copy();
        /// Console.WriteLine(v2); // 3 4 5
        /// </code>
        /// </example>
        public VectorD Copy()
        {
            var v2 = new VectorD(V.Length);
            for (var i = 0; i < V.Length; i++) v2[i] = V[i];
            return v2;
        }

        /// <summary>
        /// Effectue un copie vers un autre vecteur
        /// </summary>
        /// <param name="dst">Vecteur destination</param>
        /// <example>
        /// <code>
        /// var v1 = new VectorS(3,4,5);
        /// var v2 = new double[3];
        /// v1.CopyTo(v2);
        /// </code>
        /// </example>
        public void CopyTo(double[] dst)
        {
            for (var i = 0; i < V.Length; i++) dst[i] = V[i];
        }

        /// <summary>
        /// Effectue une copie complete du vecteur source vers le vecteur courant.
        /// si la taille du vecteur source est inferieure à la taille du courant, les valeurs manquantes restent inchangées.
        /// Si la taille du vecteur source est supérieure à la taille du courant, les valeurs en excès ne seront pas copiees.
        /// </summary>
        /// <param name="srcVector">vecteur source</param>
        public void Copy(VectorD srcVector)
        {
            // Only the shorter length is copied, so vectors of different sizes never go out of
            // bounds here.
            var count = (V.Length < srcVector.V.Length) ? V.Length : srcVector.V.Length;
            for (var i = 0; i < count; i++) V[i] = srcVector[i];
        }

        /// <summary>
        /// Remplit une partie du vecteur avec un scalaire.
        /// </summary>
        /// <param name="start">index de début</param>
        /// <param name="count">nbr d'elements</param>
        /// <param name="fillValue">scalaire</param>
        public void Fill(int start, int count, double fillValue)
        {
            // Nothing is clamped, so start + count must not go past Dim.
            for (var i = start + count - 1; i >= start; i--)
                V[i] = fillValue;
        }

        /// <summary>
        /// Remplit l'ensemble du vecteur avec un scalaire.
        /// </summary>
        /// <param name="fillValue">scalaire</param>
        public void Fill(double fillValue)
        {
            for (var i = V.Length - 1; i >= 0; i--)
                V[i] = fillValue;
        }

        /// <summary>
        /// Extrait une composante du vecteur
        /// </summary>
        /// <param name="startIndex">index de début d'extraction du vecteur</param>
        /// <param name="length">nombre d'elements</param>
        /// <returns>le nouveau vecteur contenant les valeurs extraites</returns>
        public VectorD ExtractVector(int startIndex, int length)
        {
            var newV = new VectorD(length);
            for (var j = 0; j < length; j++)
            {
                newV[j] = V[startIndex + j];
            }

            return newV;
        }

        /// <summary>
        /// Empile une matrice sur le vecteur
        /// </summary>
        /// <param name="m">matrice à empiler</param>
        /// <param name="startIndex">index de début dans le vecteur, 0 si nulle</param>
        public void Push(MatrixD m, int startIndex)
        {
            var M = (double[][]) m;
            var rows = m.Rows;
            var cols = m.Columns;
            for (var rowCount = 0; rowCount < rows; rowCount++)
                for (var colCount = 0; colCount < cols; colCount++)
                    V[startIndex++] = M[rowCount][colCount];
        }

        /// <summary>
        /// Empile un vecteur sur le vecteur.
        /// </summary>
        /// <param name="srcVector">source</param>
        /// <param name="startIndex">decalage dans le vecteur, 0 si nulle</param>
        public void Push(VectorD srcVector, int startIndex)
        {
            for (var i = 0; i < srcVector.Dim; i++)
                V[startIndex + i] = srcVector[i];
        }

        /// <summary>
        /// Empile une partie d'un vecteur sur le courant
        /// </summary>
        /// <param name="srcVector">vecteur source</param>
        /// <param name="dstIndex">index de début dans le vecteur destinataire</param>
        /// <param name="srcStartIndex">index de début dans le vecteur source</param>
        /// <param name="srcEndIndex">nombre de composants ignorés à la fin du vecteur source</param>
        public void Push(VectorD srcVector, int dstIndex, int srcStartIndex, int srcEndIndex = 0)
        {
            // srcEndIndex is a number of trailing components to skip, not an end index. Example:
            // Dim 6, start 1, end 2 copies the three components at 1..3.
            for (var i = 0; i < srcVector.Dim - srcStartIndex - srcEndIndex; i++)
            {
                V[dstIndex + i] = srcVector[srcStartIndex + i];
            }
        }

        /// <summary>
        /// Remplit une matrice avec la portion de vecteur partant de startIndex
        /// </summary>
        /// <param name="m">sortie</param>
        /// <param name="startIndex">index de début de reccupération</param>
        public void Pull(MatrixD m, int startIndex)
        {
            var M = (double[][]) m;
            var rows = m.Rows;
            var cols = m.Columns;
            var maxSize = V.Length;
            for (var rowCount = 0; rowCount < rows; rowCount++)
                for (var colCount = 0; colCount < cols; colCount++)
                    if (startIndex < maxSize)
                        M[rowCount][colCount] = V[startIndex++];
        }

        /// <summary>
        /// Additionne deux vecteurs
        /// </summary>
        /// <param name="a">premier vecteur</param>
        /// <param name="b">second vecteur</param>
        /// <returns>un nouveau vecteur qui est la somme du premier et second vecteur</returns>
        /// <remarks> les vecteurs doivent avoir la dimension en lignes identique:
        /// [a1,a2,...,ai]+[b1,b2,...,bi] =[a1+b1,a2+b2,...,ai+bi]
        /// </remarks>
        /// <example>
        /// <code>
        /// VectorS v1 = new VectorS(1,2,3);
        /// VectorS v2 = new VectorS(4,5,6);
        /// VectorS v3 = v1+v2;
        /// Console.WriteLine(v3); // 5 7 9
        /// </code>
        /// </example>
        public static VectorD operator +(VectorD a, VectorD b)
        {
            var v = new VectorD(a.Dim);
            // The size comes from a; b must be at least as long.
            for (var i = a.Dim - 1; i >= 0; i--) v[i] = a[i] + b[i];
            return v;
        }

        /// <summary>
        /// Ajoute scalaire au vecteur
        /// </summary>
        /// <param name="a">vecteur</param>
        /// <param name="value">scalaire</param>
        /// <returns>un nouveau vecteur qui est la somme du premier et un scalaire</returns>
        /// <remarks> Le vecteur et le scalaire sont additionnés composant par composant
        /// [a1,a2,...,ai]+value =[a1+value,a2+value,...,ai+value]
        /// </remarks>
        /// <example>
        /// <code>
        /// var v1 = new VectorS(1,2,3);
        /// var v2 = v1+3f;
        /// Console.WriteLine(v2); // 4 5 6
        /// </code>
        /// </example>
        public static VectorD operator +(VectorD a, double value)
        {
            var v = new VectorD(a.Dim);
            for (var i = a.Dim - 1; i >= 0; i--) v[i] = a[i] + value;
            return v;
        }

        /// <summary>
        /// Effectue l'addition des deux vecteurs
        /// </summary>
        /// <param name="a">Premier vecteur</param>
        /// <param name="b">Second vecteur</param>
        /// <remarks>les composants sont i additionnés deux à deux dans l'ordre.
        /// <code>Z[i] = A[i] + B[i] : 0&le;i&lt;j </code>
        /// </remarks>
        /// <example>
        /// <code>
        /// VectorS v1 = {1,2,3};
        /// VectorS v2 = {4,5,6};
        /// VectorS v3 = new VectorS(3);
        /// v3.Add(v1,v2); 
        /// Console.WriteLine(v3) // 5 7 9  
        /// </code>
        /// </example>
        public void Add(VectorD a, VectorD b)
        {
            for (var i = 0; i < V.Length; i++) V[i] = a.V[i] + b.V[i];
        }

        /// <summary>
        /// Additionne une partie d'un vecteur au vecteur courant.
        /// </summary>
        /// <param name="start">Début du vecteur courant</param>
        /// <param name="count">Nombre de composants à additionner</param>
        /// <param name="b">Vecteur source</param>
        /// <param name="start_b">Indice de départ du vecteur b</param>
        public void Add(int start, int count, VectorD b, int start_b)
        {
            for (var i = 0; i < count; i++) V[i + start] += b.V[i + start_b];
        }

        /// <summary>
        /// Additionne une partie d'un vecteur au vecteur courant.
        /// </summary>
        /// <param name="b">Vecteur source</param>
        /// <param name="start_b">Indice de départ du vecteur b</param>
        public void Add(VectorD b, int start_b)
        {
            for (var i = 0; i < V.Length; i++) V[i] += b.V[i + start_b];
        }

        /// <summary>
        /// Additionne le vecteur à this.
        /// </summary>
        /// <param name="b">Vecteur</param>
        /// <example>
        /// <code>
        /// VectorS v1 = new VectorS(1,2,3);
        /// VectorS v2 = new VectorS(2,2,2);
        /// v1.Add(v2);
        /// Console.WriteLine(v1); // 3 4 5
        /// </code>
        /// </example>
        public void Add(VectorD b)
        {
            for (var i = 0; i < V.Length; i++) V[i] += b.V[i];
        }

        /// <summary>
        /// Soustraction de deux vecteurs
        /// </summary>
        /// <param name="a">Premier vecteur</param>
        /// <param name="b">Second vecteur</param>
        /// <returns>un nouveau vecteur qui est le résultat de la soustraction du second vecteur
        /// au premier</returns>
        /// <remarks> les vecteurs doivent avoir la dimension en lignes identique:
        /// [a1,a2,...,ai]-[b1,b2,...,bi] =[a1-b1,a2-b2,...,ai-bi]
        /// </remarks>
        /// <example>
        /// <code>
        /// VectorS v1 = new VectorS(1,2,3);
        /// VectorS v2 = new VectorS(2,2,2);
        /// VectorS v3 = v1-v2;
        /// Console.WriteLine(v3); // -1 0 1
        /// </code>
        /// </example>
        public static VectorD operator -(VectorD a, VectorD b)
        {
            var v = new VectorD(a.Dim);
            for (var i = a.Dim - 1; i >= 0; i--) v[i] = a[i] - b[i];
            return v;
        }

        /// <summary>
        /// Opposé d'un vecteur
        /// </summary>
        /// <param name="a">Premier vecteur</param>
        /// <returns>l'opposé du vecteur : -this[i]</returns>
        public static VectorD operator -(VectorD a)
        {
            var v = new VectorD(a.Dim);
            for (var i = a.Dim - 1; i >= 0; i--) v[i] = -a[i];
            return v;
        }

        /// <summary>
        /// Soustrait une scalaire au vecteur
        /// </summary>
        /// <param name="a">vecteur</param>
        /// <param name="value">scalaire</param>
        /// <returns>un nouveau vecteur qui est la différence entre le premier et un scalaire</returns>
        /// <remarks> Le vecteur et le scalaire sont soustraits composant par composant
        /// [a1,a2,...,ai]-value =[a1-value,a2-value,...,ai-value]
        /// </remarks>
        /// <example>
        /// <code>
        /// var v1 = new VectorS(1,2,3);
        /// var v2 = v1-1f;
        /// Console.WriteLine(v2); // 0 1 2
        /// </code>
        /// </example>
        public static VectorD operator -(VectorD a, double value)
        {
            var v = new VectorD(a.Dim);
            for (var i = a.Dim - 1; i >= 0; i--) v[i] = a[i] - value;
            return v;
        }

        /// <summary>
        /// Soustrait deux vecteurs.
        /// </summary>
        /// <param name="a">Premier vecteur</param>
        /// <param name="b">Second vecteur</param>
        /// <remarks>les composants sont soustraits deux à deux dans l'ordre.
        /// <code>Z[i] = A[i] - B[i] : 0&le;i&lt;j </code></remarks>
        /// <example>
        /// <code>
        /// VectorS v1 = {5,4,1};
        /// VectorS v2 = {1,1,1};
        /// VectorS v3 = new VectorS(3);
        /// v3.Sub(v1,v2);
        /// Console.WriteLine(v3); // 4 3 0    
        /// </code>
        /// </example>
        public void Sub(VectorD a, VectorD b)
        {
            for (var i = 0; i < V.Length; i++) V[i] = a.V[i] - b.V[i];
        }


        /// <summary>
        /// Soustrait une partie d'un vecteur au vecteur courant.
        /// </summary>
        /// <param name="start">Début du vecteur courant</param>
        /// <param name="count">Nombre de composants à soustraire</param>
        /// <param name="b">Vecteur source</param>
        /// <param name="start_b">Indice de départ du vecteur b</param>
        public void Sub(int start, int count, VectorD b, int start_b)
        {
            for (var i = 0; i < count; i++) V[i + start] -= b.V[i + start_b];
        }

        /// <summary>
        /// Soustrait deux vecteurs.
        /// </summary>
        /// <param name="b">Second vecteur</param>
        /// <param name="start_b">Indice de début du second vecteur à soustraire</param>
        public void Sub(VectorD b, int start_b)
        {
            for (var i = 0; i < V.Length; i++) V[i] -= b.V[i + start_b];
        }

        /// <summary>
        /// Soustraire un vecteur au courant.
        /// </summary>
        /// <param name="b">Second vecteur</param>
        public void Sub(VectorD b)
        {
            for (var i = 0; i < V.Length; i++) V[i] -= b.V[i];
        }

        /// <summary>
        /// Produit d'un vecteur par une valeur
        /// </summary>
        /// <param name="v">vecteur</param>
        /// <param name="a">valeur</param>
        /// <returns>le vecteur résultant du produit du vecteur par une valeur</returns>
        /// <remarks> Le résultat du produit est le vecteur compose de ses composantes
        /// multipliés une à une par le scalaire.
        /// <code> v*a = (v0*a,v1*a,v2*a)</code>
        /// </remarks>
        /// <example>
        /// <code>
        ///     VectorS v = new VectorS(1,2,3);
        ///     VectorS v1 = v*2;
        ///     Console.WriteLine(v1); // 2 4 6
        /// </code>
        /// </example>
        public static VectorD operator *(VectorD v, double a)
        {
            var v1 = new VectorD(v.Dim);
            for (var i = v.Dim - 1; i >= 0; i--) v1[i] = v[i] * a;
            return v1;
        }


        /// <summary>
        /// Produit d'une valeur par un vecteur
        /// </summary>
        /// <param name="v">vecteur</param>
        /// <param name="a">valeur</param>
        /// <returns>le vecteur résultant du produit du vecteur par une valeur</returns>
        /// <remarks> Le résultat du produit est le vecteur compose de ses composantes
        /// multipliés une à une par le scalaire.
        /// <code> v*a = (v0*a,v1*a,v2*a)</code>
        /// </remarks>
        /// <example>
        /// <code>
        ///     VectorS v = new VectorS(1,2,3);
        ///     VectorS v1 = 3*v;
        ///     Console.WriteLine(v1); // 3 6 9
        /// </code>
        /// </example>
        public static VectorD operator *(double a, VectorD v)
        {
            var v1 = new VectorD(v.Dim);
            for (var i = v.Dim - 1; i >= 0; i--) v1[i] = v[i] * a;
            return v1;
        }

        /// <summary>
        /// Produit par une matrice ou application d'un applicateur a un vecteur
        /// </summary>
        /// <param name="m">matrice composée de n lignes, exemple une matrice identité</param>
        /// <param name="v">vecteur</param>
        /// <returns> un nouveau vecteur du résultat du produit du vecteur par la matrice</returns>
        /// <remarks><para> le produit par une matrice donne un nouveau vecteur dont
        /// la dimension est identique aux nombres de lignes de la matrice. Le vecteur à la même dimension
        /// que le nombre de colonnes de la matrice.
        /// </para>
        /// <para>
        /// M[m,n] x v[n] = v'[m]
        /// </para>
        /// </remarks>
        public static VectorD operator *(MatrixD m, VectorD v)
        {
            var newVec = new VectorD(m.Rows);
            for (var r = 0; r < m.Rows; r++)
            {
                var val = 0.0;
                for (var c = 0; c < m.Columns; c++)
                {
                    val += m[r, c] * v[c];
                }

                newVec[r] = val;
            }

            return newVec;
        }

        /// <summary>
        /// Produit d'un vecteur par une matrice
        /// </summary>
        /// <param name="v">vecteur.</param>
        /// <param name="m">matrice</param>
        /// <returns>un nouveau vecteur dont la dimension est identique aux nombre de
        /// colonnes de la matrice.
        /// </returns>
        /// <remarks><para> le produit par une matrice donne un nouveau vecteur dont
        /// la dimension est identique aux nombres de clonnes de la matrice. Le vecteur à la même dimension
        /// que le nombre de lignes de la matrice.
        /// </para>
        /// <para>
        /// v[n] x M[n,m]  = v'[m]
        /// </para>
        /// </remarks>
        public static VectorD operator *(VectorD v, MatrixD m)
        {
            var newVec = new VectorD(m.Columns);
            for (var c = 0; c < m.Columns; c++)
            {
                var val = 0.0;
                for (var r = 0; r < m.Rows; r++)
                {
                    val += v[r] * m[r, c];
                }

                newVec[c] = val;
            }

            return newVec;
        }

        /// <summary>
        /// Produit scalaire de deux vecteurs
        /// </summary>
        /// <param name="v1">premier vecteur du produit scalaire.  </param>
        /// <param name="v2">second vecteur du produit scalaire</param>
        /// <remarks>Le produit scalaire s'effectue de la facon suivante.
        /// <para>
        /// v1[1..n] x v2[1..n]^t = (v1[1]*v2[1]+v1[2]*v2[2]+...+v1[n]*v2[n])
        /// </para>
        /// </remarks>
        public static double operator *(VectorD v1, VectorD v2)
        {
            return Dot(v1, v2);
        }

        /// <summary>
        /// Division du vecteur par une valeur
        /// </summary>
        /// <param name="v">vecteur.  </param>
        /// <param name="div">valeur à diviser.</param>
        /// <returns>nouveau vecteur résultat</returns>
        /// <remarks>La division d'un vecteur par une valeur s'effectue en divisant
        /// chaque composante du vecteur par la valeur.</remarks>
        /// <c>v/div = (v1/div,v2/div,...,vn/div)</c>
        public static VectorD operator /(VectorD v, double div)
        {
            var w = new VectorD(v.Dim);
            for (var i = v.Dim - 1; i >= 0; i--)
                w[i] = v[i] / div;
            return w;
        }

        /// <summary>
        /// Produit vectoriel de deux vecteurs
        /// </summary>
        /// <param name="v1">premier vecteur du produit vectoriel.  </param>
        /// <param name="v2">second vecteur du produit vectoriel</param>
        /// <remarks>La multiplication de vecteur s'effectue de la facon suivante.
        /// le vecteur v1 doit être de dimension supérieur à 2.</remarks>
        /// <example>
        /// <code>
        /// v1 = new VectorD(null,4,1,2);
        /// v2 = new VectorD(null,3,5,1);
        /// w = v1^v2;
        /// Console.WriteLine("v1^v2 =\n{0}",w);
        /// </code>
        /// </example>
        public static VectorD operator ^(VectorD v1, VectorD v2)
        {
            return Cross(v1, v2);
        }

        /// <summary>
        /// Réalise l'inverse de chaque composante du vecteur
        /// </summary>
        public void Inverse1()
        {
            for (var i = 0; i < V.Length; i++)
                V[i] = (V[i] == 0) ? 0 : (1 / V[i]);
        }

        /// <summary>
        /// Echelonne le vecteur
        /// </summary>
        /// <param name="scale">facteur d'échelonne</param>
        public void Scale(double scale)
        {
            for (var i = 0; i < V.Length; i++)
                V[i] *= scale;
        }

        /// <summary>
        /// calcule la moyenne des valeurs du vecteur.
        /// </summary>
        /// <returns>la moyenne des valeurs du vecteur.</returns>
        public double Average()
        {
            var j = 0.0;
            for (var i = 0; i < V.Length; i++)
                j += V[i];
            // An empty vector gives 0/0, which is NaN.
            return j / V.Length;
        }

        /// <summary>
        /// multiplie composante à composante deux vecteurs.
        /// </summary>
        /// <param name="v">Vecteur à multiplier par le vecteur originel</param>
        /// <returns>le vecteur multipliée par v <c> [v]*[v'] = [v0*v'0,v1*v'1,...,vn*v'n]</c></returns>
        public VectorD Multiply(VectorD v)
        {
            var res = new VectorD(Dim);
            for (var i = 0; i < V.Length; i++)
                res[i] = V[i] * v[i];
            return res;
        }

        /// <summary>
        /// Multiplie par la gauche un vecteur
        /// </summary>
        /// <param name="matrix">A*v est une matrice de taille [m,n]</param>
        /// <example>
        /// Exemple: A est une matrice a 2 lignes et 3 colonnes (2x3)
        /// La taille n du vecteur v doit être identique au nombre de colonnes de la matrice A
        /// on peut donc multiplier par la gauche v par A pour obtenir w de taille 2.
        /// 
        /// A = | a b c |          v= | a |
        ///     | d e f |             | b |
        ///                           | c |
        ///                            
        /// w = A * v
        /// </example>
        /// <returns>new vector multuplied by the left</returns>
        public VectorD LeftMultiply(MatrixD matrix)
        {
            var result = new VectorD(matrix.Rows);
            LeftMultiply(matrix, result);

            return result;
        }

        /// <summary>
        /// Multiplie par la gauche un vecteur
        /// </summary>
        /// <param name="matrix">A*v est une matrice de taille [m,n]</param>
        /// <param name="result">vecteur destination</param>
        /// <example>
        /// Exemple: A est une matrice a 2 lignes et 3 colonnes (2x3)
        /// La taille n du vecteur v doit être identique au nombre de colonnes de la matrice A
        /// on peut donc multiplier par la gauche v par A pour obtenir w de taille 2.
        /// 
        /// A = | a b c |          v= | a |
        ///     | d e f |             | b |
        ///                           | c |
        ///                            
        /// w = A * v
        /// </example>
        public void LeftMultiply(MatrixD matrix, VectorD result)
        {
            for (var r = 0; r < matrix.Rows; r++)
            {
                var val = 0.0;
                for (var c = 0; c < matrix.Columns; c++)
                {
                    val += matrix[r, c] * V[c];
                }

                result[r] = val;
            }
        }

        /// <summary>
        /// Multiplie par la droite un vecteur.
        /// </summary>
        /// <param name="matrix">Matrice par laquelle multiplier le vecteur</param>
        /// <returns>le resultat de la multiplication du vecteur par la matrice</returns>
        /// <example>
        /// Exemple: A est une matrice a 2 lignes et 3 colonnes (2x3)
        /// La taille n du vecteur v doit être identique au nombre de lignes de la matrice A
        /// on peut donc multiplier par la droite v par A pour obtenir w.
        /// A = | a b c |          v= (a,b)
        ///     | d e f |         
        /// w = v*A
        /// </example>
        public VectorD RightMultiply(MatrixD matrix)
        {
            var result = new VectorD(matrix.Columns);
            RightMultiply(matrix, result);

            return result;
        }

        /// <summary>
        /// Multiplie par la droite un vecteur.
        /// </summary>
        /// <param name="matrix">Matrice par laquelle multiplier le vecteur</param>
        /// <param name="result">vecteur destination</param>
        /// <example>
        /// Exemple: A est une matrice a 2 lignes et 3 colonnes (2x3)
        /// La taille n du vecteur v doit être identique au nombre de lignes de la matrice A
        /// on peut donc multiplier par la droite v par A pour obtenir w.
        /// A = | a b c |          v= (a,b)
        ///     | d e f |         
        /// w = v*A
        /// </example>
        public void RightMultiply(MatrixD matrix, VectorD result)
        {
            for (var j = 0; j < matrix.Columns; j++)
            {
                var val = 0.0;
                for (var i = 0; i < matrix.Rows; i++)
                {
                    val += V[i] * matrix[i, j];
                }

                result[j] = val;
            }
        }

        /// <summary>
        /// Norme du vecteur
        /// </summary>
        /// <param name="startIndex">index de début, 0 si nulle (origine)</param>
        /// <returns> la norme</returns>
        public double Norm(int startIndex = 0)
        {
            var val = 0.0;
            for (var i = startIndex; i < V.Length; i++)
                val += V[i] * V[i];
            return Math.Sqrt(val);
        }

        /// <summary>
        /// Norme au carré du vecteur
        /// </summary>
        /// <param name="startIndex">index de début, 0 si nulle (origine)</param>
        /// <returns> la norme au carré</returns>
        /// <remarks> ne calcule pas la racine carrée, de ce fait
        /// peut importante dans le cas de fonctions où les puissances
        /// sont de toutes façons utilisées.
        /// </remarks>
        public double NormSq(int startIndex = 0)
        {
            var val = 0.0;
            for (var i = startIndex; i < V.Length; i++)
                val += V[i] * V[i];
            return val;
        }

        /// <summary>
        /// Norme au carré du vecteur échelonnée par un vecteur
        /// </summary>
        /// <param name="sigma">vecteur par lequel les composantes seront échelonnées</param>
        /// <returns> la norme</returns>
        public double NormSq(VectorD sigma)
        {
            var val = 0.0;
            var s = (double[]) sigma;
            for (var i = 0; i < V.Length; i++)
                val += V[i] * V[i] * s[i];
            return val;
        }

        /// <summary>
        /// Normalise le vecteur courant (ramène la norme du vecteur à 1)
        /// </summary>
        /// <returns>valeur réelle de la norme du vecteur avant la normalisation</returns>
        public double Normalize()
        {
            var k = 0.0;
            for (var i = 0; i < V.Length; i++)
                k += V[i] * V[i];
            // A zero vector makes k equal 0 and fills every component with NaN. The returned norm,
            // 0, is how a caller can detect this case.
            k = Math.Sqrt(k);
            for (var i = 0; i < V.Length; i++)
                V[i] /= k;
            return k;
        }

        /// <summary>
        /// renvoie une copie du vecteur normalisé (norme du vecteur à 1).
        /// </summary>
        /// <returns>le vecteur normalisé</returns>
        public VectorD GetNormalized()
        {
            var k = 0.0;
            for (var i = 0; i < V.Length; i++)
                k += V[i] * V[i];
            k = Math.Sqrt(k);
            var v = new VectorD(V.Length);
            for (var i = 0; i < V.Length; i++)
                v.V[i] = V[i] / k;
            return v;
        }

        /// <summary>
        /// Copie normalisée du vecteur (norme 1).
        /// </summary>
        public VectorD Normalized => GetNormalized();

        /// <summary>
        /// renvoie une copie du vecteur normalisé (norme du vecteur à 1).
        /// </summary>
        public VectorD GetUnit() => GetNormalized();

        /// <summary>
        /// Norme du vecteur.
        /// </summary>
        public double Magnitude => Norm();

        /// <summary>
        /// Norme au carré du vecteur.
        /// </summary>
        public double Magnitude2() => NormSq();

        /// <summary>
        /// Vecteur nul de dimension 3 (une nouvelle instance à chaque appel).
        /// </summary>
        public static VectorD Zero => new VectorD(3);

        /// <summary>
        /// Axe Z unitaire (0, 0, 1) (une nouvelle instance à chaque appel).
        /// </summary>
        public static VectorD Zaxis => new VectorD(0.0, 0.0, 1.0);

        /// <summary>
        /// Tourne le vecteur 3D courant par le quaternion q : v = q v q* (matrice q.ToMatrix()).
        /// </summary>
        /// <param name="q">quaternion de rotation (unitaire)</param>
        public void Rotate(QuaternionD q)
        {
            var r = q * new QuaternionD(0.0, V) * q.Conjugate;
            V[0] = r.X;
            V[1] = r.Y;
            V[2] = r.Z;
        }

        /// <summary>
        /// renvoie le vecteur 3D tourné par l'inverse du quaternion q : q* v q.
        /// </summary>
        /// <param name="q">quaternion de rotation (unitaire)</param>
        /// <returns>une copie tournée, le vecteur courant reste inchangé</returns>
        public VectorD RotateInverse(QuaternionD q)
        {
            var r = q.Conjugate * new QuaternionD(0.0, V) * q;
            return new VectorD(r.X, r.Y, r.Z);
        }

        /// <summary>
        /// Calcule le produit scalaire du vecteur avec un autre vecteur source à partir d'un indice.
        /// </summary>
        /// <param name="v2">vecteur source</param>
        /// <param name="startIndex">index de début, si nulle origine</param>
        /// <returns>Le produit scalaire à partir d'un index dans les vecteurs.</returns>
        public double Dot(VectorD v2, int startIndex = 0)
        {
            var val = 0.0;
            // The loop bound comes from this vector, so v2 must be at least as long.
            var l = V.Length;
            for (var i = startIndex; i < l; i++)
                val += V[i] * v2[i];
            return val;
        }

        /// <summary>
        /// Calcule le produit scalaire du vecteur avec un tableau de valeurs à partir d'un indice
        /// </summary>
        /// <param name="v2">tableau de valeurs</param>
        /// <param name="startIndex">index de début</param>
        /// <returns>produit scalaire </returns>
        public double Dot(double[] v2, int startIndex = 0)
        {
            var val = 0.0;
            var l = V.Length;
            for (var i = startIndex; i < l; i++)
                val += V[i] * v2[i];
            return val;
        }

        /// <summary>
        /// Calcule le produit scalaire de deux vecteurs à partir d'un indice.
        /// </summary>
        /// <param name="v1">premier vecteur</param>
        /// <param name="v2">second vecteur</param>
        /// <param name="startIndex">index de début</param>
        /// <returns>produit scalaire </returns>
        public static double Dot(VectorD v1, VectorD v2, int startIndex = 0)
        {
            var val = 0.0;
            var l = v1.Dim;
            for (var i = startIndex; i < l; i++)
                val += v1[i] * v2[i];
            return val;
        }

        /// <summary>
        /// Effectue le produit vectoriel du vecteur courant avec un vecteur
        /// </summary>
        /// <param name="v2">vecteur reccupéré en paramètre que l'on va utiliser avec le courant</param>
        /// <returns>un nouveau vecteur de dimension "this.Dim"</returns>
        public VectorD Cross(VectorD v2)
        {
            var s = V.Length;
            var v3 = new VectorD(V.Length);
            // Indices wrap modulo Dim. For Dim 3 this gives the usual cross product; other
            // dimensions give this cyclic form, which is not a true cross product.
            for (int i = s, j = 0; j < i; j++)
            {
                var j1 = (j + 1) % i;
                var j2 = (j + 2) % i;
                v3[j] = V[j1] * v2[j2] - V[j2] * v2[j1];
            }

            return v3;
        }

        /// <summary>
        /// Effectue le produit vectoriel entre deux vecteurs
        /// </summary>
        /// <param name="v1">vecteur gauche</param>
        /// <param name="v2">vecteur droit</param>
        /// <returns>un nouveau vecteur de dimension "v1.Dim"</returns>
        public static VectorD Cross(VectorD v1, VectorD v2)
        {
            var s = v1.Dim;
            var v3 = new VectorD(v1.Dim);
            for (int i = s, j = 0; j < i; j++)
            {
                var j1 = (j + 1) % i;
                var j2 = (j + 2) % i;
                v3[j] = v1[j1] * v2[j2] - v1[j2] * v2[j1];
            }

            return v3;
        }

        /// <summary>
        /// Effectue le calcule du sinus de l'angle entre deux vecteurs
        /// </summary>
        /// <param name="a">première vecteur</param>
        /// <param name="b">second vecteur</param>
        /// <returns>retourne le Sinus</returns>
        public static double Sinus(VectorD a, VectorD b)
        {
            return a.Cross(b).Norm() / (a.Norm() * b.Norm());
        }

        /// <summary>
        /// Effectue le calcule du Cosinus de l'angle entre deux vecteurs
        /// </summary>
        /// <param name="a">première vecteur</param>
        /// <param name="b">second vecteur</param>
        /// <returns>retourne le Cosinus</returns>
        public static double Cosinus(VectorD a, VectorD b)
        {
            // Rounding can make the cosine slightly larger than 1 in magnitude, and Acos of it is
            // NaN. A zero vector also gives NaN.
            return a * b / (a.Norm() * b.Norm());
        }

        /// <summary>
        /// Angle en radians entre le premier et second vecteur
        /// </summary>
        /// <param name="a">premier vecteur</param>
        /// <param name="b">second vecteur</param>
        /// <returns>angle en radians</returns>
        public static double AngleInRdBetween(VectorD a, VectorD b)
        {
            return Math.Acos(Cosinus(a, b));
        }

        /// <summary>
        /// Angle en degrés entre le premier et second vecteur
        /// </summary>
        /// <param name="a">premier vecteur</param>
        /// <param name="b">second vecteur</param>
        /// <returns>angle en degrés</returns>
        public static double AngleInDgBetween(VectorD a, VectorD b)
        {
            return Math.Acos(Cosinus(a, b)) * 180.0 / Math.PI;
        }

        /// <summary>
        /// Calcule l'angle compris entre trois points en radians
        /// </summary>
        /// <param name="startPoint">point de départ</param>
        /// <param name="endPoint1">premier point terminal</param>
        /// <param name="endPoint2">seconde point terminal</param>
        /// <returns>angle en radians</returns>
        public static double AngleInRdBetween3Points(VectorD startPoint, VectorD endPoint1, VectorD endPoint2)
        {
            return AngleInRdBetween(endPoint1 - startPoint, endPoint2 - startPoint);
        }

        /// <summary>
        /// Calcule l'angle compris entre trois points en degres
        /// </summary>
        /// <param name="startPoint">point de départ</param>
        /// <param name="endPoint1">premier point terminal</param>
        /// <param name="endPoint2">seconde point terminal</param>
        /// <returns>angle en degrés</returns>
        public static double AngleInDgBetween3Points(VectorD startPoint, VectorD endPoint1, VectorD endPoint2)
        {
            return AngleInDgBetween(endPoint1 - startPoint, endPoint2 - startPoint);
        }

        /// <summary>
        /// Calcul du minimum dans le vecteur
        /// </summary>
        /// <returns>la plus petite valeur dans le vecteur</returns>
        public double Min()
        {
            // An empty vector returns double.MaxValue. NaN components never win the comparison.
            var mini = double.MaxValue;
            for (var i = Dim - 1; i >= 0; i--)
                if (V[i] < mini)
                    mini = V[i];
            return mini;
        }

        /// <summary>
        /// Recherche l'index de la plus petite valeur dans le vecteur
        /// </summary>
        public int IndexOfMin
        {
            get
            {
                var mini = double.MaxValue;
                var ind = 0;
                for (var i = Dim - 1; i >= 0; i--)
                    if (V[i] < mini)
                    {
                        mini = V[i];
                        ind = i;
                    }

                return ind;
            }
        }

        /// <summary>
        /// Calcul de la plus petite valeur en valeur absolue
        /// </summary>
        /// <returns>la plus petite valeur en valeur absolue dans le vecteur</returns>
        public double MinAbs()
        {
            var mini = double.MaxValue;
            for (var i = Dim - 1; i >= 0; i--)
            {
                var value = Math.Abs(V[i]);
                if (value < mini)
                    mini = value;
            }

            return mini;
        }

        /// <summary>
        /// Calcul du maximum dans le vecteur
        /// </summary>
        /// <returns>la plus grande valeur dans le vecteur</returns>
        public double Max()
        {
            // An empty vector returns double.MinValue.
            var maxi = double.MinValue;
            for (var i = Dim - 1; i >= 0; i--)
                if (V[i] > maxi)
                    maxi = V[i];
            return maxi;
        }

        /// <summary>
        /// Calcul du maximum dans le vecteur avec un décalage d'index
        /// </summary>
        /// <param name="offset">index de début</param>
        /// <returns>la plus grande valeur dans le vecteur</returns>
        public double Max(int offset)
        {
            var maxi = double.MinValue;
            for (var i = Dim - 1; i >= offset; i--)
                if (V[i] > maxi)
                    maxi = V[i];
            return maxi;
        }


        /// <summary>
        /// Calcul de la plus grande valeur en valeur absolue
        /// </summary>
        /// <returns>la plus grande valeur en valeur absolue dans le vecteur</returns>
        public double MaxAbs()
        {
            // Starting at 0 is valid because absolute values are never negative, and an empty
            // vector gives 0.
            var maxi = 0.0;
            for (var i = Dim - 1; i >= 0; i--)
            {
                var value = Math.Abs(V[i]);
                if (value > maxi)
                    maxi = value;
            }

            return maxi;
        }

        /// <summary>
        /// Recherche la valeur la plus petite et son index dans le vecteur.
        /// </summary>
        /// <param name="smallest">Valeur la plus petite du vecteur.</param>
        /// <returns>L'index correspondant à la position de la valeur la plus petite dans le vecteur.</returns>
        public int SmallestValue(out double smallest)
        {
            int j;
            var smallestIndex = j = V.Length - 1;
            // An empty vector throws here because the search starts from the last element.
            smallest = V[j--];
            for (; j >= 0; j--)
            {
                if (V[j] < smallest)
                {
                    smallestIndex = j;
                    smallest = V[j];
                }
            }

            return smallestIndex;
        }


        /// <summary>
        /// Recherche la valeur absolue la plus petite et son index dans le vecteur.
        /// </summary>
        /// <param name="smallest">Valeur absolue la plus petite.</param>
        /// <returns>L'index correspondant à la position de la valeur la plus petite dans le vecteur.</returns>
        public int SmallestPValue(out double smallest)
        {
            int j;
            var smallestIndex = j = V.Length - 1;
            smallest = Math.Abs(V[j--]);
            for (; j >= 0; j--)
            {
                double absv;
                if ((absv = Math.Abs(V[j])) < smallest)
                {
                    smallestIndex = j;
                    smallest = absv;
                }
            }

            return smallestIndex;
        }

        /// <summary>
        /// Recherche l'index de la valeur la plus proche du vecteur.
        /// </summary>
        /// <param name="closest">Valeur proche recherchée.</param>
        /// <returns>L'index correspondant à la position de la valeur le plus proche dans le vecteur.</returns>
        public int ClosestToValue(ref double closest)
        {
            int j;
            var closestIndex = j = V.Length - 1;
            double dist;
            var closeness = Math.Abs(V[j] - closest);
            // The loop starts again at the last index. That first comparison can never win, so it
            // does no harm.
            for (; j >= 0; j--)
            {
                if ((dist = Math.Abs(V[j] - closest)) < closeness)
                {
                    closestIndex = j;
                    closeness = dist;
                }
            }

            closest = V[closestIndex];
            return closestIndex;
        }

        /// <summary>
        /// Affiche le vecteur
        /// </summary>
        /// <returns>Retourne le vecteur sous forme de chaîne de caractères</returns>
        public override string ToString()
        {
            var s = "";
            int i;
            // An empty vector leaves i at 0 and V[0] then throws.
            for (i = 0; i < V.Length - 1; i++) s += V[i] + " ";
            s += V[i];
            return s;
        }

        /// <summary>
        /// Converti le vecteur en coordonnées homogenes
        /// </summary>
        /// <returns>Vecteur nouveau en coordonnées homogenes</returns>
        public VectorD ToVectorDimPlus_1()
        {
            var h = new VectorD(V.Length + 1);
            for (int i = 0; i < V.Length; i++)
                h[i] = this[i];
            h[V.Length] = 1;
            return h;
        }

        /// <summary>
        /// Converti le vecteur depuis les coordonnées homogenes
        /// </summary>
        /// <returns>nouveau vecteur converti</returns>
        public VectorD ToVectorDimMinus_1()
        {
            var h = new VectorD(V.Length - 1);
            var w = V[V.Length - 1];
            for (int i = 0; i < V.Length - 1; i++)
                h[i] = this[i] / w;
            return h;
        }

        /// <summary>
        /// Calcul la moyenne et la variance du vecteur
        /// </summary>
        /// <param name="variance">variance de sortie</param>
        /// <returns>moyenne de sortie</returns>
        private double AveVar(out double variance)
        {
            return AveVar(V, out variance);
        }

        /// <summary>
        /// Calcul la moyenne et la variance de tableau de données.
        /// </summary>
        /// <param name="data">tableau de valeurs</param>
        /// <param name="variance">variance de sortie</param>
        /// <returns>moyenne de sortie</returns>
        public static double AveVar(double[] data, out double variance)
        {
            double s;
            var n = data.Length;
            double ave = 0;
            for (var j = 0; j < n; j++)
            {
                ave += data[j];
            }

            ave /= n;
            // v is the sum of deviations and is 0 in exact arithmetic. Subtracting v*v/n corrects
            // the rounding left in the mean (the two-pass corrected formula). Dividing by n - 1
            // gives the sample variance, so n = 1 gives a division by zero.
            double v = variance = 0;
            for (var j = 0; j < n; j++)
            {
                s = data[j] - ave;
                v += s;
                variance = variance + s * s;
            }

            variance = (variance - v * v / n) / (n - 1);

            return ave;
        }

        /// <summary>
        /// Calcul la moyenne et la variance de données en liste.
        /// </summary>
        /// <param name="data">liste de valeurs</param>
        /// <param name="variance">variance de sortie</param>
        /// <returns>moyenne de sortie</returns>
        public static double AveVar(List<double> data, out double variance)
        {
            double s;
            var n = data.Count;
            double ave = 0;
            for (var j = 0; j < n; j++)
            {
                ave += data[j];
            }

            ave /= n;
            double v;
            v = variance = 0;
            for (var j = 0; j < n; j++)
            {
                s = data[j] - ave;
                v += s;
                variance = variance + s * s;
            }

            variance = (variance - v * v / n) / (n - 1);

            return ave;
        }

        /// <summary>
        /// Ecrit le vecteur sous forme XML
        /// </summary>
        /// <param name="writer">outil d'ecriture XML</param>
        /// <param name="elementName">marqueur de nom de l'element</param>
        /// <param name="format">format de numerotation à recuperer, s'il est nul pas de format</param>
        public void WriteTo(XmlWriter writer, string elementName, NumberFormatInfo format)
        {
            // A null or empty vector writes nothing at all, not even an empty element.
            if (V == null || V.Length == 0)
                return;
            writer.WriteStartElement(elementName);
            if (format == null)
                writer.WriteValue(V);
            else
            {
                // The R format keeps full precision and adds no group separators.
                writer.WriteValue(V[0].ToString("R", format));
                for (var i = 1; i < V.Length; i++)
                    writer.WriteValue(" " + V[i].ToString("R", format));
            }

            writer.WriteEndElement();
        }


        /// <summary>
        /// Écrit le vecteur en binaire : la dimension (int) puis les composants (double).
        /// </summary>
        public void PutTo(BinaryWriter writer)
        {
            writer.Write(V.Length);
            foreach (var v in V) writer.Write(v);
        }

        /// <summary>
        /// Relit un vecteur écrit par PutTo ; la dimension devient celle lue.
        /// </summary>
        public void GetFrom(BinaryReader reader)
        {
            V = new double[reader.ReadInt32()];
            for (var i = 0; i < V.Length; i++) V[i] = reader.ReadDouble();
        }

        /// <summary>
        /// Crée un vecteur écrit par PutTo.
        /// </summary>
        public static VectorD CreateFrom(BinaryReader reader)
        {
            var v = new VectorD(0);
            v.GetFrom(reader);
            return v;
        }

        /// <summary>
        /// Lecture des valeurs d'un vecteur dans un fichier Xml.
        /// </summary>
        /// <param name="reader">XmlReader sur fichier</param>
        /// <returns>Un nouveau vecteur</returns>
        public static VectorD ReadFrom(XmlReader reader)
        {
            var mat = (double[]) reader.ReadElementContentAs(typeof(double[]), null);
            return mat == null ? null : new VectorD(mat);
        }
    }
}
