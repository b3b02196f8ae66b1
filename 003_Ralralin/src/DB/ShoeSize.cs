using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;

namespace Ralralin.DB
{
    /// <summary>
    /// Informations sur les pointures de l'enfant, ce qui risque de colle comme valeur pour pouvoir comparer les
    /// effets de divers paramètres sur la marche (notamment pathologique)
    /// La base ici presente des tailles typiques anglaises et européenne, mais pas forcement toutes exploitees dans l'application
    /// </summary>
    public class ShoeSize
    {
        /// <summary>
        /// Une table a deux dimensions qui contient [index taille dans un tableau de taille][taille philosophique, anglaise, EU, heal width,
        /// heal length]
        /// attention : certains tailles pour homme =0 car pas de pointures correspondantes
        /// </summary>
        static float[,] sizeChart = new float[,]
        { {24.0f,  9.0f,  37.5f,  4.5f,  5.0f},
          {24.3f,  9.125f,38.0f,  5.0f,  5.5f},
          {24.7f,  9.25f, 38.5f,  5.5f,  6.0f},
          {25.0f,  9.5f,  39.0f,  6.0f,  6.5f},
          {25.3f,  9.625f,39.5f,  6.5f,  7.0f},
          {25.7f,  9.75f, 40.0f,  7.0f,  7.5f},
          {26.0f, 10.0f,  40.5f,  7.5f,  8.0f},
          {26.3f, 10.125f,41.0f,  8.0f,  8.5f},
          {26.7f,  0.0f,  41.5f,  8.0f,  8.5f},
          {27.0f, 10.25f, 42.0f,  8.5f,  9.0f},
          {27.3f,  0.0f,  42.5f,  9.0f,  9.5f},
          {27.7f, 10.5f,  43.0f,  9.0f,  9.5f},
          {28.0f,  0.0f,  43.5f, 10.0f, 10.5f},
          {28.3f, 10.625f,44.0f,  9.5f, 10.0f},
          {28.7f,  0.0f,  44.5f,  0.0f,  0.0f},
          {29.0f, 10.75f, 45.0f, 10.0f, 10.5f},
          {29.3f,  0.0f,  45.5f, 11.0f, 11.5f},
          {29.7f, 11.0f,  46.0f, 10.5f, 11.0f},
          {30.3f, 11.25f, 47.0f, 11.5f, 12.0f},
          {31.0f, 11.625f,48.0f, 12.5f, 13.0f},
          {31.7f, 12.0f,  49.0f, 13.5f, 14.0f},
          {32.3f, 12.25f, 50.0f, 14.5f, 15.0f}
        };


        /// <summary>
        /// Une table a deux dimensions qui contient [index taille dans un tableau de taille][taille philosophique, anglaise, EU, heal width,
        /// heal length] pour homme
        /// </summary>
        static float[,] sizeChartForMen = new float[,]
        { {24.0f,  9.0f,  37.5f,  4.5f,  5.0f},
          {24.3f,  9.125f, 38.0f,  5.0f,  5.5f},
          {24.7f,  9.25f, 38.5f,  5.5f,  6.0f},
          {25.0f,  9.5f,  39.0f,  6.0f,  6.5f},
          {25.3f,  9.625f,39.5f,  6.5f,  7.0f},
          {25.7f,  9.75f, 40.0f,  7.0f,  7.5f},
          {26.0f, 10.0f,  40.5f,  7.5f,  8.0f},
          {26.3f, 10.125f,41.0f,  8.0f,  8.5f},
          {27.0f, 10.25f, 42.0f,  8.5f,  9.0f},
          {27.7f, 10.5f,  43.0f,  9.0f,  9.5f},
          {28.3f, 10.625f,44.0f,  9.5f, 10.0f},
          {29.0f, 10.75f, 45.0f, 10.0f, 10.5f},
          {29.7f, 11.0f,  46.0f, 10.5f, 11.0f},
          {30.3f, 11.25f, 47.0f, 11.5f, 12.0f},
          {31.0f, 11.625f,48.0f, 12.5f, 13.0f},
          {31.7f, 12.0f,  49.0f, 13.5f, 14.0f},
          {32.3f, 12.25f, 50.0f, 14.5f, 15.0f}
        };

        /// <summary>
        /// Une table a deux dimensions qui contient [index taille dans un tableau de taille][taille philosophique, anglaise, EU, heal width,
        /// heal length] pour femme
        /// </summary>
        static float[,] sizeChartForWomen = new float[,]
        { {10.2f, 4.0f, 17.0f,  1.5f,  2.0f},
            {10.8f,  4.25f,18.0f,  2.5f,  3.0f},
            {11.4f,  4.5f, 19.0f,  3.0f,  4.0f},
            {12.1f,  4.75f,20.0f,  4.0f,  5.0f},
            {12.7f,  5.0f, 21.0f,  4.5f,  5.5f},
            {13.3f,  5.25f,22.0f,  5.5f,  6.5f},
            {14.0f,  5.5f, 23.0f,  6.0f,  7.0f},
            {14.6f,  5.75f,24.0f,  7.0f,  8.0f},
            {15.6f,  6.125f, 25.0f,8.0f,  9.0f},
            {15.9f,  6.25f, 26.0f, 8.5f,  9.5f},
            {16.8f,  6.625f,27.0f,  9.5f, 10.5f},
            {17.1f,  6.75f, 28.0f, 10.0f, 11.0f},
            {17.8f,  7.0f,  29.0f, 10.5f, 11.5f},
            {18.4f,  7.25f, 30.0f, 11.5f, 12.5f},
            {19.4f,  7.625f,31.0f, 12.5f, 13.5f},
            {19.7f,  7.75f, 32.0f, 13.0f,  1.0f},
            {20.6f,  8.125f,33.0f,  1.0f,  2.0f},
            {21.6f,  8.5f,  34.0f,  2.0f,  3.0f}
        };

        /// <summary>
        /// Index dans un tableau d'une valeur de pointure precise
        /// </summary>
        [NotMapped]
        public int ShoeSizeIndex
        {
            get;
        }

        /// <summary>
        /// Longueur et largeur -correspondant a un talon- de la pointure en cm
        /// </summary>
        [NotMapped]
        public SizeF Dimensions
        {
            get;
        }

        #region Set

        /// <summary>
        /// Retourne la taille correspondant a un index de la table sizeChart, dans l'unite demandee.
        /// </summary>
        /// <param name="valueIndex">index de la pointure dans la table sizeChart
        /// ==> 0 1 3 etc</param> 
        /// <param name="sizeUnit">unite de la pointure</param>
        public float GetSize(int valueIndex, ShoeSizeUnit sizeUnit = ShoeSizeUnit.eu)
        {
            // Column order in sizeChart is 0 philosophical, 1 imperial, 2 EU, 3 heel width, 4 heel
            // length; each unit maps to its column index.
            switch (sizeUnit)
            {
                case ShoeSizeUnit.eu:
                    // Reads the combined table, not the men's or women's tables. An index outside
                    // 0..21 throws IndexOutOfRangeException, and some rows hold 0 for a unit with
                    // no matching size.
                    return sizeChart[valueIndex, 2];
                case ShoeSizeUnit.heel_length:
                    return sizeChart[valueIndex, 4];
                case ShoeSizeUnit.heel_width:
                    return sizeChart[valueIndex, 3];
                case ShoeSizeUnit.imperial:
                    return sizeChart[valueIndex, 1];
                case ShoeSizeUnit.philosophical:
                    return sizeChart[valueIndex, 0];


                default:

                    break;
            }
            // An unknown unit falls back to the philosophical column, column 0.
            return sizeChart[valueIndex, 0];
        }



        /// <summary>
        /// Sette la taille de chaussure a partir d'un index de la table sizeChart, dans l'unite demandee
        /// </summary>
        /// <param name="valueIndex">index de la pointure dans la table sizeChart
        /// ==> 0 1 3 etc</param>
        /// <param name="sizeUnit">unite de la pointure</param>
        public void SetSize(int valueIndex, ShoeSizeUnit sizeUnit = ShoeSizeUnit.eu)
        {

            // Sets only Size; SizeUnit and Kind are left as they were, so the caller must keep
            // them consistent with the unit chosen here.
            switch (sizeUnit)
            {
                case ShoeSizeUnit.eu:
                    Size = sizeChart[valueIndex, 2];
                    break;
                case ShoeSizeUnit.heel_length:
                    Size = sizeChart[valueIndex, 4];
                    break;
                case ShoeSizeUnit.heel_width:
                    Size = sizeChart[valueIndex, 3];
                    break;
                case ShoeSizeUnit.imperial:
                    Size = sizeChart[valueIndex, 1];
                    break;
                case ShoeSizeUnit.philosophical:
                    Size = sizeChart[valueIndex, 0];
                    break;

                // An unknown unit leaves Size unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Sette la taille de chaussure en precisant l'index de la taille dans sizeChart, l'unite et le type 
        /// de chaussure (homme/femme)
        /// </summary>
        /// <param name="valueIndex">index de la pointure dans la table sizeChart </param>
        /// <param name="kind">type de chaussure (homme ou femme)</param>
        /// <param name="sizeUnit">unite de la pointure</param>
        public void SetSize(int valueIndex, ShoeKind kind, ShoeSizeUnit sizeUnit = ShoeSizeUnit.eu)
        {
            // Any kind other than men reads the women's table. Valid indexes are 0..16 for men and
            // 0..17 for women, so the same index can mean different sizes.
            switch (sizeUnit)
            {
                case ShoeSizeUnit.eu:
                    if (kind == ShoeKind.man)
                        Size = sizeChartForMen[valueIndex, 2];
                    else
                        Size = sizeChartForWomen[valueIndex, 2];

                    break;
                case ShoeSizeUnit.heel_length:
                    if (kind == ShoeKind.man)
                        Size = sizeChartForMen[valueIndex, 4];
                    else
                        Size = sizeChartForWomen[valueIndex, 4];

                    break;
                case ShoeSizeUnit.heel_width:
                    if (kind == ShoeKind.man)
                        Size = sizeChartForMen[valueIndex, 3];
                    else
                        Size = sizeChartForWomen[valueIndex, 3];

                    break;
                case ShoeSizeUnit.imperial:
                    if (kind == ShoeKind.man)
                        Size = sizeChartForMen[valueIndex, 1];
                    else
                        Size = sizeChartForWomen[valueIndex, 1];

                    break;
                case ShoeSizeUnit.philosophical:
                    if (kind == ShoeKind.man)
                        Size = sizeChartForMen[valueIndex, 0];
                    else
                        Size = sizeChartForWomen[valueIndex, 0];

                    break;


                default:

                    break;
            }
        }

        #endregion  // Set

        /// <summary>
        /// fonction de conversion entre unites de tailles de chaussures
        /// </summary>
        /// <param name="newShoeSizeUnit">nouvelle unite de taille dans laquelle convertir
        /// la pointure</param>
        /// <returns>la taille avec sa nouvelle unite</returns>
        public float ConvertTo(ShoeSizeUnit newShoeSizeUnit)
        {
            // Converts from this instance's own Kind, SizeUnit and Size; the stored values are not
            // changed.
            return (ConvertTo(Kind, SizeUnit, Size, newShoeSizeUnit));
        }


        #region Static methods

        /// <summary>
        /// Get the size corresponding to the index <paramref name="valueIndex"/> the array of the appropriate kind and the size unit <paramref name="sizeUnit"/>
        /// </summary>
        /// <param name="valueIndex">ordinal number size in the sizeChart array</param>
        /// <param name="kind">Kind of chaussure man or woman</param>
        /// <param name="sizeUnit">the unit in wich you expect the shoe size</param>
        /// <returns>the shoe size corresponding to the index, kind and unit given in parameters</returns>
        public static float GetSize(int valueIndex, ShoeKind kind, ShoeSizeUnit sizeUnit = ShoeSizeUnit.eu)
        {
            // Unlike the instance overload, an unknown unit gives 0 here instead of falling back
            // to column 0.
            switch (sizeUnit)
            {
                case ShoeSizeUnit.eu:
                    if (kind == ShoeKind.man)
                        return sizeChartForMen[valueIndex, 2];
                    else
                        return sizeChartForWomen[valueIndex, 2];

                    
                case ShoeSizeUnit.heel_length:
                    if (kind == ShoeKind.man)
                        return sizeChartForMen[valueIndex, 4];
                    else
                        return sizeChartForWomen[valueIndex, 4];

                    
                case ShoeSizeUnit.heel_width:
                    if (kind == ShoeKind.man)
                        return sizeChartForMen[valueIndex, 3];
                    else
                        return sizeChartForWomen[valueIndex, 3];

                    
                case ShoeSizeUnit.imperial:
                    if (kind == ShoeKind.man)
                        return sizeChartForMen[valueIndex, 1];
                    else
                        return sizeChartForWomen[valueIndex, 1];

                    
                case ShoeSizeUnit.philosophical:
                    if (kind == ShoeKind.man)
                        return sizeChartForMen[valueIndex, 0];
                    else
                        return sizeChartForWomen[valueIndex, 0];

                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// fonction de conversion de l'unite des pointures de chaussures
        /// </summary>
        /// <param name="kind">shoe kind man or woman</param>
        /// <param name="oldShoeSizeUnit">un enum designant l'ancienne
        /// unite utilisee pour la pointure de l'instance appelante</param>
        /// <param name="size">ancienne pointure</param>
        /// <param name="newShoeSizeUnit">un enum designant la nouvelle
        /// unite qu'on souhaite attribuer à la pointure</param>
        /// <returns>Retourne la pointure exprimée avec la nouvelle unite</returns>
        public static float ConvertTo(ShoeKind kind, ShoeSizeUnit oldShoeSizeUnit, float size, ShoeSizeUnit newShoeSizeUnit)
        {
            float newsize;
            // Both bounds point at the same column, so a row matches only when its value in the
            // source unit equals the given size exactly, since low <= x <= high with low equal to
            // high.
            int size1 = -1, size2 = -1;
            float[] dimensions = new float[2];

            // An unknown source unit leaves both columns at -1, and the first table access then
            // throws IndexOutOfRangeException.
            switch (oldShoeSizeUnit)
            {
                case ShoeSizeUnit.eu:
                    dimensions[0] = size;
                    dimensions[1] = size;

                    size1 = 2;
                    size2 = 2;
                    break;

                case ShoeSizeUnit.heel_length:
                    dimensions[0] = size;
                    dimensions[1] = size;

                    size1 = 4;
                    size2 = 4;
                    break;

                case ShoeSizeUnit.heel_width:
                    dimensions[0] = size;
                    dimensions[1] = size;

                    size1 = 3;
                    size2 = 3;
                    break;

                case ShoeSizeUnit.imperial:
                    dimensions[0] = size;
                    dimensions[1] = size;

                    size1 = 1;
                    size2 = 1;
                    break;

                case ShoeSizeUnit.philosophical:
                    dimensions[0] = size;
                    dimensions[1] = size;

                    size1 = 0;
                    size2 = 0;
                    break;
            }

            if (kind == ShoeKind.man)
            {
                // Rows are scanned top down and the first exact match wins. Example for men: EU
                // 42.0 matches row 8, so converting to imperial gives 10.25. Sizes between table
                // steps, such as EU 42.3, match no row.
                for (int i = 0; i < sizeChartForMen.GetLength(0); i++)
                {
                    if ((sizeChartForMen[i, size1] <= dimensions[0]) &&
                         (dimensions[0] <= sizeChartForMen[i, size2]))
                    {
                        switch (newShoeSizeUnit)
                        {
                            case ShoeSizeUnit.eu:
                                newsize = sizeChartForMen[i, 2];
                                break;

                            case ShoeSizeUnit.heel_length:
                                newsize = sizeChartForMen[i, 4];
                                break;

                            case ShoeSizeUnit.heel_width:
                                newsize = sizeChartForMen[i, 3];
                                break;

                            case ShoeSizeUnit.imperial:
                                newsize = sizeChartForMen[i, 1];
                                break;

                            default:
                                // The philosophical unit and any unknown target unit both read
                                // column 0.
                                newsize = sizeChartForMen[i, 0];
                                break;
                        }
                        return newsize;
                    }
                }

            }
            else
            /* the Shoe kind is woman*/
            {
                // Women's rows are searched the same way. Heel columns there repeat values, for
                // example heel length 2.0 in rows 0 and 16, so the first row found is the one
                // used.
                for (int i = 0; i < sizeChartForWomen.GetLength(0); i++)
                {
                    if ((sizeChartForWomen[i, size1] <= dimensions[0]) &&
                         (dimensions[0] <= sizeChartForWomen[i, size2]))
                    {
                        switch (newShoeSizeUnit)
                        {
                            case ShoeSizeUnit.eu:
                                newsize = sizeChartForWomen[i, 2];
                                break;

                            case ShoeSizeUnit.heel_length:
                                newsize = sizeChartForWomen[i, 4];
                                break;

                            case ShoeSizeUnit.heel_width:
                                newsize = sizeChartForWomen[i, 3];
                                break;

                            case ShoeSizeUnit.imperial:
                                newsize = sizeChartForWomen[i, 1];
                                break;

                            default:
                                newsize = sizeChartForWomen[i, 0];
                                break;
                        }
                        return newsize;
                    }
                }
            }
            // 0 means no row held exactly this size in the source unit; callers cannot tell this
            // apart from a real 0 entry.
            return 0.0f;
        }

        /// <summary>
        /// Donne les diffrrentes valeurs de tailles  à afficher en fonction du type de 
        /// pointures et de leur unite
        /// </summary>
        /// <param name="kind">type de chaussures</param>
        /// <param name="ssu">type d'unite de tailles les pointures</param>
        /// <returns>un tableau de string contennat les differentes tailles</returns>
        public static string[] ShoeSizes(ShoeKind kind, ShoeSizeUnit ssu)
        {
            int i;
            string[] sizes;
            // One string per table row, in table order, so the position of a string in the array
            // equals the valueIndex that the kind-aware GetSize and SetSize expect.
            if (kind == ShoeKind.man)
            {
                switch (ssu)
                {
                    case ShoeSizeUnit.eu:
                        sizes = new string[sizeChartForMen.GetLength(0)];
                        for (i = 0; i < sizeChartForMen.GetLength(0); i++)
                            sizes[i] = sizeChartForMen[i, 2].ToString();
                        break;

                    case ShoeSizeUnit.heel_length:
                        sizes = new string[sizeChartForMen.GetLength(0)];
                        for (i = 0; i < sizeChartForMen.GetLength(0); i++)
                            sizes[i] = sizeChartForMen[i, 4].ToString();
                        break;

                    case ShoeSizeUnit.heel_width:
                        sizes = new string[sizeChartForMen.GetLength(0)];
                        for (i = 0; i < sizeChartForMen.GetLength(0); i++)
                            sizes[i] = sizeChartForMen[i, 3].ToString();
                        break;

                    case ShoeSizeUnit.imperial:
                        sizes = new string[sizeChartForMen.GetLength(0)];
                        for (i = 0; i < sizeChartForMen.GetLength(0); i++)
                            sizes[i] = sizeChartForMen[i, 1].ToString();
                        break;

                    default:
                        sizes = new string[sizeChartForMen.GetLength(0)];
                        for (i = 0; i < sizeChartForMen.GetLength(0); i++)
                            sizes[i] = sizeChartForMen[i, 0].ToString();
                        break;
                }
            }
            else
            {
                // Any kind other than men lists the women's table, which has 18 entries against 17
                // for men.
                switch (ssu)
                {
                    case ShoeSizeUnit.eu:
                        sizes = new string[sizeChartForWomen.GetLength(0)];
                        for (i = 0; i < sizeChartForWomen.GetLength(0); i++)
                            sizes[i] = sizeChartForWomen[i, 2].ToString();
                        break;

                    case ShoeSizeUnit.heel_length:
                        sizes = new string[sizeChartForWomen.GetLength(0)];
                        for (i = 0; i < sizeChartForWomen.GetLength(0); i++)
                            sizes[i] = sizeChartForWomen[i, 4].ToString();
                        break;

                    case ShoeSizeUnit.heel_width:
                        sizes = new string[sizeChartForWomen.GetLength(0)];
                        for (i = 0; i < sizeChartForWomen.GetLength(0); i++)
                            sizes[i] = sizeChartForWomen[i, 3].ToString();
                        break;

                    case ShoeSizeUnit.imperial:
                        sizes = new string[sizeChartForWomen.GetLength(0)];
                        for (i = 0; i < sizeChartForWomen.GetLength(0); i++)
                            sizes[i] = sizeChartForWomen[i, 1].ToString();
                        break;

                    default:
                        sizes = new string[sizeChartForWomen.GetLength(0)];
                        for (i = 0; i < sizeChartForWomen.GetLength(0); i++)
                            sizes[i] = sizeChartForWomen[i, 0].ToString();
                        break;
                }
            }
            return sizes;
        }

        /// <summary>
        /// Retourne les différentes valeurs des tailles de pointures en unite europeennes
        /// </summary>
        /// <param name="kind">type de chaussures</param>
        /// <returns>un tableau avec les pointures europeennes</returns>
        public static string[] ShoeSizes(ShoeKind kind)
        {
            return ShoeSizes(kind, ShoeSizeUnit.eu);
        }

        #endregion Static methods

        #region Database stuff

        /// <summary>
        /// Constructeur par defaut
        /// </summary>
        protected ShoeSize()
        {

        }

        /// <summary>
        /// Creation d'une pointure pas vraiment sure pcq cette methode evite d'avoir 
        /// deux constructeurs differents pour le RunTime
        /// (relique de STRDBFields)
        /// </summary>
        /// <returns>une nouvelle pointure</returns>
        public static ShoeSize CreateShoeSizeUnsafe()
        {
            // Gives code outside the class a way to reach the protected parameterless constructor.
            return new ShoeSize();
        }

        /// <summary>
        /// constructeur de shoe size en passant les types, l'unite et la taille de chaussure
        /// </summary>
        /// <param name="kind">type de chaussure (homme ou femme)</param>
        /// <param name="sizeunit">unite de la taille</param>
        /// <param name="size">taille de la chaussure</param>
        public ShoeSize(ShoeKind kind, ShoeSizeUnit sizeunit, float size)
        {
            Kind = kind;
            SizeUnit = sizeunit;
            Size = size;
        }

        /// <summary>
        /// Prend en compte la nouvelle pointure dans la base
        /// </summary>
        /// <param name="kind">type de chaussure (homme ou femme)</param>
        /// <param name="sizeunit">unite de la taille</param>
        /// <param name="size">taille de la chaussure</param>
        /// <returns>la pointure creee dans la base</returns>
        public static ShoeSize Create(ShoeKind kind, ShoeSizeUnit sizeunit, float size)
        {
            var ss = CreateShoeSizeUnsafe();
            ss.Kind = kind;
            ss.SizeUnit = sizeunit;
            ss.Size = size;
            // Only adds the entity to the context; it is saved when SaveChanges is called.
            RalralinDB.db.ShoeSize.Add(ss);
            return ss;
        }

        /// <summary>
        /// cle primaire de la pointure
        /// </summary>
        [Required]
        [Key]
        public int ShoeSizeId { get; protected set; }

        /// <summary>
        /// type de chaussure (homme ou femme)
        /// </summary>
        [Required]
        public ShoeKind Kind { get; set; }

        /// <summary>
        /// unite de la taille de chaussure
        /// </summary>
        [Required]
        public ShoeSizeUnit SizeUnit { get; set; }

        /// <summary>
        /// taille de chaussure
        /// </summary>
        [Required]
        public float Size { get; set; }
        #endregion  // Database stuff
    }
}
