using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Ralralin;
using Microsoft.EntityFrameworkCore;

namespace Ralralin.DB
{
    /// <summary>
    /// Parametres spatio-temporels relevés sur la marche
    /// </summary>
    public partial class SpatioTempParam
    {
        #region Database stuff

        /// <summary>
        /// Liste de paramètres, fixés lors d'une marche par détection avec les semelles Bio4
        /// </summary>
        public virtual ICollection<RealData4> Parameters
		{
			get;
			set;
		}

        /// <summary>
        /// Mets dans l'ordre les paramètres. Pretty useless en fait puisqu'il semble que la base ne fasse
        /// pas attention à l'ordre
        /// </summary>
        public void OrderParameters()
        {
            // A snapshot list is taken so that Parameters can be changed while looping over it.
            var lp = Parameters.ToList();
            lp = lp.OrderBy(p => p.Column).ToList();
            foreach(var p in lp)
            {
                // Each item is removed and added back in Column order. With the HashSet that the
                // constructor creates, the enumeration order that results is not guaranteed.
                Parameters.Remove(p);
                Parameters.Add(p);
            }
        }


        /// <summary>
        /// Constructeur par defaut
        /// </summary>
        protected SpatioTempParam()
        {
            // Starts with an empty collection so that Add works on a new instance before Entity
            // Framework loads anything.
            Parameters = new HashSet<RealData4>();
        }

        /// <summary>
        /// Cree des params sans parametres
        /// </summary>
        /// <returns>Paramètres spatio-temporels crees</returns>
        public static SpatioTempParam CreateSpatioTempParamUnsafe()
        {
            return new SpatioTempParam();
        }

        /// <summary>
        /// Crée des nouveaux paramètres spatio-temporels à partir d'un jeu de données
        /// </summary>
        /// <param name="side">side du côté</param>
        /// <param name="count">number of parameter sets</param>
        /// <param name="_test0">test associé</param>
        public SpatioTempParam(Side side, int count, Test _test0) : this()
        {
            Side = side;
            Count = count;
            _test0?.SpatioTempParams?.Add(this);
        }

        /// <summary>
        /// Prends les paramètres spatio-temporels en compte dans la base
        /// </summary>
        /// <param name="side">le côté mesuré</param>
        /// <param name="count">nombre de jeux de paramètres</param>
        /// <param name="_test0">test associé</param>
        /// <returns>les paramètres crees dans la base</returns>
        public static SpatioTempParam Create(Side side, int count, Test _test0)
        {
            // The entity is linked to the test and added to the context, not saved.
            var stp = CreateSpatioTempParamUnsafe();
            stp.Side = side;
            stp.Count = count;
            _test0?.SpatioTempParams?.Add(stp);
            RalralinDB.db.SpatioTempParam.Add(stp);
            return stp;
        }

        /// <summary>
        /// Database id pour les paramètres
        /// </summary>
        [Required]
        [Key]
        public int SpatioTempParamId { get; protected set; }

        /// <summary>The test these rows belong to (the key of Test.SpatioTempParams).</summary>
        public int? TestId { get; set; }

        /// <summary>
        /// Le côté lors duquel les paramètres ont été mesurés
        /// </summary>
        [Required]
        public Side Side { get; set; }

        /// <summary>
        /// Quelque chose de pas intéressant dans le sens où on a pas besoin de relever le nom
        /// des paramètres étant donné que l'on sait comment on relève ces paramètres...enfin presque...
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Le nombre de jeux de paramètres (pas les jeux eux-mêmes) enregistrés.
        /// </summary>
        [Required]
        public int Count { get; set; }
        #endregion  // Database stuff
    }
}
