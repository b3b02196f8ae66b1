namespace Ralralin
{
	namespace Application_classes
	{
		/// <summary>
		/// NoError is 0. Codes 1 to 59 are the numbered MDI messages. RF_NON_INT and RF_IRREGUL are
		/// combined with 1000 times the reference number, so a received value can be above 59 and
		/// still carry one of these codes. For example, code 53 for reference 2 gives 2053.
		/// </summary>
		public enum kError
		{                                     // error code
			NoError = 0,
			NOIDENT = 1,               // < MDI: variable non definie a ete impossible >
			EWORKMEM = 2,              // < MDI: impossible d'allouer la memoire de travail (memoire de travail insuffisante) >
			ENUMERO = 3,               // < MDI: attente d'un numero >
			INCOHERENCE = 4,           // < MDI: incoherence entre nb valeurs et nb references >
			TRAJBREAK = 5,             // < MDI: manque reference ou rupture trajectoire >
			REAP_MARQ = 6,             // < MDI: repere (marqueur) dedouble >
			VOIE_IDENT = 7,            // < MDI: voie decrite 2 fois entre 2 identificateurs de voie >
			VOIE_NIDENT = 8,           // < MDI: debut de definition de voie sans identificateur >
			VOIE_PIDENT = 9,           // < MDI: presence d'un autre type d'identificateur dans la voie definie >
			UNE_VOIE_SELECT = 10,      // < MDI: une seule voie (maximum) autorisee dans la definition >
			NO_FICH_CONFIG = 11,       // < MDI: fichier de configuration inexistant >
			ER_FICH_CONFIG = 12,       // < MDI: erreur dans le fichier de configuration >
			NO_MEM_RESU = 13,          // < MDI: pas assez de memoire pour les resultats (memoire de travail insuffisante) >
			NO_MEM_VAR = 14,           // < MDI: impossible d'allouer la memoire (memoire de travail insuffisante) >
			EPLANMEM = 15,             // < MDI: impossible d'allouer la memoire (memoire de travail insuffisante) >
			ER_NB_CPU = 16,            // < MDI: pas assez de CPU pour lancer la reconstruction >
			ACQ_NON_EFF = 17,          // < MDI: acquisition non effectuee, verifiez la connexion des appareils ;) >
			NO_ANAL = 18,              // < MDI: aucune specification d'analyse n'a ete trouvee >
			AD_BAD_VECT = 19,          // < MDI: anomalie interne d'acquisition >
			AD_ERR_ISR = 20,           // < MDI: resultat d'acquisition incorrect, verifiez les connexions ;) >
			NO_LP_BUFF = 21,           // < MDI: anomalie interne de l'analyseur >
			NO_COULEUR_FICH = 22,      // < MDI: impossible de trouver une couleur associee au fichier >
			BUTEE_SEUIL = 23,          // < MDI: seuil maximum atteint >
			NO_MODELE = 24,            // < MDI: vous devez definir un modele avant de proceder a la reconstruction >
			NO_IMAGE = 25,             // < MDI: veuillez acquerir au moins une image avec chaque camera >
			MINI_MIRE = 26,            // < MDI: le balayage du capteur ne suffit pas a detecter la mire >
			MAXI_MIRE = 27,            // < MDI: trop de points decteque dans l'image pour reconnaitre la mire >
			NO2ACQ = 28,               // < MDI: vous devez effectuer au moins 2 acquisitions >
			NOACQCAL = 29,             // < MDI: fichier d'acquisitions de la mire de calibration inexistant >
			BADVALUE = 30,             // < MDI: la valeur entree ne convient pas >
			NOINTPOL = 31,             // < MDI: interpolation impossible >
			NOCINE = 32,               // < MDI: vous devez effectuer une reconstruction tridimensionnelle ! >
			BADSEGMENT = 33,           // < MDI: le segment entre 2 evenements doit durer au moins 2 points >
			NODATA3D = 34,             // < MDI: le fichier data3d est inexistant >
			TVARFULL = 35,             // < MDI: nombre maximum de variables atteint >
			TPLANFULL = 36,            // < MDI: nombre maximum de plans atteint >
			CAM_INEXIST = 37,          // < MDI: au moins une camera ne fonctionne pas actuellement ! >
			WFIPALETTE = 38,           // < MDI: probleme d'ecriture dans le fichier palette >
			RFIPALETTE = 39,           // < MDI: une couleur a ete detruite dans le fichier palette !!! >
			LP_PROBLEM = 40,           // < MDI: differences detectees entre le .LP et la configuration >
			ANY_VAR = 41,              // < MDI: absence de variable >
			NO_CAN = 42,               // < MDI: aucune voie du canal physique utilisee par le documents est disponible >
			NO_GRAPH = 43,             // < MDI: aucun graph dans le repertoire de graph courant >
			CMD_DIS = 44,              // < MDI: le pilote est hors zone de pilotage physique >
			RET_M_MOV = 45,            // < Fichier: le document ne contient pas une sequence de retours mouvement >
			TOO_OBJ = 46,              // < Orgue: la fonction d'interpolation temporelle ne peut etre appliquee a une composante/un repere mobile dans le temps. La fonction a ete appliquee a un seul des reperes sur lequel elle peut etre utilisee >
			NO_OBJ = 47,               // < MDI: aucun document de ce type juge comparable n'est ouvert >
			NO_TEXTE = 48,             // < MDI: aucun texte , commentaire, titre dans le document >
			NO_MORE_VA = 49,           // < MDI: plus de variable disponible pour le document sur la voie physique mesuree >
			PAS_INSUF = 50,            // < MDI: Pas de l'axe du document insuffisant pour l'extension d'un axe horizontal a deux voies >
			PLOTTER_ERR = 51,          // < MDI: Erreur sur les traceurs >
			RF_NON_INT = 52,           // < MDI: Reference illicite: la reference doit etre un entier positif > + 1000 * num.ref.
			RF_IRREGUL = 53,           // < MDI: Reference Illicite: le compteur de series est nul ou negatif> + 1000 * num.ref.
			SC_NO_CONT = 54,           // < MDI: Base de documents non validee: aucune voie < > + cte id. voie contiguite > en ref.: > + cte id.
			CLK_REUSED = 55,           // < MDI: Switch of the External clock: Do you want to let the sample rates at their actual values ? >
			CLK_MOD50 = 56,            // < MDI: Vous n avzéz pas entré une valeur valable. la fréquece sera mise < > k_cee_pas_fq
			CLK_NOTDEF = 57,           // < MDI: Fichier de configuration presente une erreur: la clock no < > n est pas definie. >
			UNK_ADBOARD = 58,          // < MDI: Fichier de configuration presente une erreur: La carte ne correspond a aucun type connu. >
			GAIN_INTERD = 59,          // < MDI: Le gain x10 n'est pas autorise pour la carte DAQboard700 sur des voies differentielles. Resetez la carte.

			// 100..108 = ISCFile Exceptions
			NotSagaFile = 100,       // Not a valid SAGA document
			/// <summary>
			/// These follow NotSagaFile, which is 100, as implicit values from 101 to 104.
			/// </summary>
			BadVersion,             // The document is newer and could not be opened
			OldVersion,             // The document is too old and can't be opened
			CantOpenFile,           // Could not open given file
			CantCreateFile,         // Could not create given file
		}
	}
}
