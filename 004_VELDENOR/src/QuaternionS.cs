using System;

namespace VELDENOR
{
    /// <summary>
    /// Representation d'un quaternion. Le quaternion est stocke sous forme d'un vecteur
    /// de taille 4, ce qui permet de compatibiliser les calculs. 
    /// De ce fait, l'appel d'un indice <c>V[i]</c> modifie les composants dans l'ordre suivant:
    /// q<sub>0</sub>,q<sub>1</sub>,q<sub>2</sub>,q<sub>3</sub> 
    /// </summary>
    /// <example>
    /// <code>
    /// QuaternionS q=new QuaternionS(1);
    /// Console.WriteLine("W = {0}, X = {1}, Y = {2}, Z = {3}",q.W,q.X,q.Y,q.Z);
    /// // affiche W = 1, X = 1, Y = 1, Z = 1
    /// </code>
    /// </example>
    public class QuaternionS : VectorS
    {
        /// <summary>
        /// Constructeur par defaut.
        /// </summary>
        /// <remarks>
        /// Il forme un quaternion nul.
        /// </remarks>
        public QuaternionS() : base(4)
        {
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="v">valeur de chaque composant</param>
        /// <remarks>
        /// Il forme un quaternion dont tous les composants valent v.
        /// </remarks>
        public QuaternionS(float v) : base(4, v)
        {
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="q">Tableau des composants du quaternion</param>
        public QuaternionS(float[] q) : base(q)
        {
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="q0">Composant q<sub>0</sub> du quaternion, valant cos(&phi;/2) </param>
        /// <param name="qv">Composants du vecteur V du quaternion, valant sin(&phi;/2)*u
        /// avec &phi; l'angle de rotation et u le vecteur unitaire du vecteur v.</param>
        public QuaternionS(float q0, float[] qv) : base(4)
        {
            // Only the first three entries of qv are read; a shorter array throws, a longer one
            // has its extra entries ignored.
            V[0] = q0;
            V[1] = qv[0];
            V[2] = qv[1];
            V[3] = qv[2];
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="v">vecteur autour duquel le vecteur subira une rotation</param>
        /// <param name="angle">Angle de rotation en radians</param>
        public QuaternionS(float[] v, float angle) : base(4)
        {
            // The axis v is used as given and is not normalised here, so the result is a unit
            // quaternion only when v has length 1. Example: v = (0,0,1) and angle = π gives
            // (0,0,0,1).
            V[0] = (float) Math.Cos(angle / 2);
            var s = (float) Math.Sin(angle / 2);
            V[1] = v[0] * s;
            V[2] = v[1] * s;
            V[3] = v[2] * s;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="q0">Composant q<sub>0</sub> ou W du quaternion</param>
        /// <param name="q1">Composant q<sub>1</sub> ou X du quaternion</param>
        /// <param name="q2">Composant q<sub>2</sub> ou Y du quaternion</param>
        /// <param name="q3">Composant q<sub>3</sub> ou Z du quaternion</param>
        public QuaternionS(float q0, float q1, float q2, float q3) : base(4)
        {
            V[0] = q0;
            V[1] = q1;
            V[2] = q2;
            V[3] = q3;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="phi">Angle de roulis en radians</param>
        /// <param name="theta">Angle de tangage en radians</param>
        /// <param name="psi">Angle de lacet en radians</param>
        public QuaternionS(float phi, float theta, float psi) : base(4)
        {
            // Conversion en quaternion les angles d'Euler
            var cPhi = Math.Cos(phi / 2);
            // Half angles are used because a rotation by φ is encoded by cos(φ/2) and sin(φ/2).
            // Example: φ = θ = ψ = 0 gives (1,0,0,0).
            var sPhi = Math.Sin(phi / 2);
            var cTh = Math.Cos(theta / 2);
            var sTh = Math.Sin(theta / 2);
            var cPsi = Math.Cos(psi / 2);
            var sPsi = Math.Sin(psi / 2);
            // The four products combine roll about X, pitch about Y and yaw about Z. Changing a
            // sign here changes the axis order and no longer matches the native branch of ToEuler.
            V[0] = (float) (cPhi * cTh * cPsi + sPhi * sTh * sPsi);
            V[1] = (float) (sPhi * cTh * cPsi - cPhi * sTh * sPsi);
            V[2] = (float) (cPhi * sTh * cPsi + sPhi * cTh * sPsi);
            V[3] = (float) (cPhi * cTh * sPsi - sPhi * sTh * cPsi);
        }

        /// <summary>
        /// Duplique le quaternion
        /// </summary>
        /// <returns>une copie du quaternion</returns>
        public QuaternionS Copy()
        {
            var q = new QuaternionS();
            // The loop copies the values into a new array, so changing the copy leaves this
            // quaternion unchanged.
            for (var i = 0; i < 4; i++) q[i] = V[i];
            return q;
        }

        /// <summary>
        /// Quaternion unitaire
        /// </summary>
        public QuaternionS Identity => new QuaternionS(1, 0, 0, 0);

        /// <summary>
        /// composant X d'un point quelconque.
        /// </summary>
        public override float X
        {
            get => V[1];
            set => V[1] = value;
        }

        /// <summary>
        /// Composant Y d'un point quelconque.
        /// </summary>
        public override float Y
        {
            get => V[2];
            set => V[2] = value;
        }

        /// <summary>
        /// Composant Z d'un point quelconque.
        /// </summary>
        public override float Z
        {
            get => V[3];
            set => V[3] = value;
        }

        /// <summary>
        /// Composant scalaire W du quaternion.
        /// </summary>
        public override float W
        {
            get => V[0];
            set => V[0] = value;
        }

        /// <summary>
        /// Quaternion conjugue
        /// </summary>
        public QuaternionS Conjugate => new QuaternionS(V[0], -V[1], -V[2], -V[3]);

        /// <summary>
        /// Quaternion inverse
        /// </summary>
        public QuaternionS Inverse
        {
            get
            {
                // The inverse is the conjugate divided by the squared norm. For a unit quaternion
                // the divisor is 1, so the inverse equals the conjugate.
                var q = Conjugate;
                // The norm is taken from the conjugate; this gives the same value because negating
                // components does not change their squares. A zero quaternion makes the divisor 0,
                // so every component comes out NaN.
                var norme = q[0] * q[0] + q[1] * q[1] + q[2] * q[2] + q[3] * q[3];
                q[0] /= norme;
                q[1] /= norme;
                q[2] /= norme;
                q[3] /= norme;
                return q;
            }
        }

        /// <summary>
        /// Conversion du quaternion en matrice de transformation
        /// </summary>
        /// <returns>une matrice de taille 3x3</returns>
        public MatrixS ToMatrix()
        {
            var m = new MatrixS(3, 3);
            m.FromQuaternion(this);
            return m;
        }

        /// <summary>
        /// Convertit des angles d'Euler en degres en quaternion
        /// </summary>
        /// <param name="phi">Angle de roulis en degres</param>
        /// <param name="theta">Angle de tangage en degres</param>
        /// <param name="psi">Angle de lacet en degres</param>
        /// <returns>un quaternion de rotation</returns>
        public static QuaternionS FromEulerDg(float phi, float theta, float psi)
        {
            return new QuaternionS((float) (phi * Math.PI / 180), (float) (theta * Math.PI / 180),
                (float) (psi * Math.PI / 180));
        }

        /// <summary>
        /// Conversion du quaternion en angles d'Euler
        /// </summary>
        /// <param name="roll">Angle de roulis (radians)</param>
        /// <param name="pitch">Angle de tangage (radians)</param>
        /// <param name="yaw">Angle de lacet (radians)</param>
        /// <param name="sequence">Sequence des angles d'Euler</param>
        /// <remarks>
        /// On trouve les HPR en effectuant la succession des rotations suivantes :
        /// <list type="number">
        /// <item>Un tangage de &phi; radians autour de l'axe Y </item>
        /// <item>Un lacet de &theta; radians autour de l'axe Z</item>
        /// <item>Un roulis de &psi; radians autour de l'axe X</item>
        /// </list>
        /// </remarks>
        public void ToEuler(out float roll, out float pitch, out float yaw,
            EulerSequences sequence = EulerSequences.XYZ)
        {
            // Every sequence except natif goes through the general I,J,K path; natif uses the
            // closed-form roll/pitch/yaw formulas in the else branch.
            if (sequence != EulerSequences.natif)
            {
                // Récupération des indices de la séqence de rotation
                var I = EulerSequence.I(sequence);
                var J = EulerSequence.J(sequence);
                var K = EulerSequence.K(sequence);
                // Vérifie si l'indice des extremités du triplet sont distinctes
                var Rep = I != K;
                // calcul du signe du triplet (vérifie Cyclique ou Anticyclique)
                var sgn = (I - J) * (J - K) * (K - I) / 2;
                // Abrégé des paramètres du quaternion
                double q0, q1, q2, q3;
                if (Rep)
                {
                    // For Tait-Bryan orders the components are mixed so that the proper-Euler
                    // formulas below can be reused. The π/2 correction of the second angle at the
                    // end must be kept to match this.
                    q0 = V[0] - V[J];
                    q1 = V[I] + V[K] * sgn;
                    q2 = V[J] + V[0];
                    q3 = V[K] * sgn - V[I];
                }
                else
                {
                    q0 = V[0];
                    q1 = V[I];
                    q2 = V[J];
                    q3 = V[K] * sgn;
                }

                // Puissance au carré du parametres du quaternion
                var q02 = q0 * q0;
                var q12 = q1 * q1;
                var q22 = q2 * q2;
                var q32 = q3 * q3;
                // Angle de rotation autour du second axe
                var angleSecondAxis = Math.Acos(2 * (q02 + q12) / (q02 + q12 + q22 + q32) - 1);
                var epsilon = 0.0000001;
                // Near a middle angle of 0 or π (gimbal lock) only the sum or the difference of
                // the outer angles can be found. The first angle is then set to 0 and the whole
                // rotation is given to the third.
                var s2NotNull = Math.Abs(angleSecondAxis) >= epsilon;
                var s2NotPI = Math.Abs(angleSecondAxis - Math.PI) >= epsilon;
                double angleFirstAxis, angleThirdAxis = 0;
                // Attention, additions et soustractions inversées entre angleFirstAxis et angleThirdAxis.
                // Utilisation de atan2 au lieu de atan pour déterminer l'angle dans le bon sens trigonométrique. 
                var firstSum = Math.Atan2(q1, q0);
                var firstDiff = Math.Atan2(q3, q2);
                if (s2NotNull && s2NotPI)
                {
                    // The outer angles are the difference and sum of these half-angle atan2 terms,
                    // with the signs the other way round from the textbook form, as the comment
                    // above warns.
                    angleFirstAxis = firstSum - firstDiff;
                    angleThirdAxis = firstSum + firstDiff;
                }
                else if (!s2NotNull)
                {
                    angleFirstAxis = 0.0;
                    angleThirdAxis = 2.0 * firstSum;
                }
                else
                {
                    angleFirstAxis = 0.0;
                    angleThirdAxis = 2.0 * firstDiff;
                }

                // A sum or difference of two atan2 values can reach ±2π; one wrap brings each
                // angle back into [-π, π].
                if (angleFirstAxis < -Math.PI)
                    angleFirstAxis += 2 * Math.PI;
                else if (angleFirstAxis > Math.PI) angleFirstAxis -= 2 * Math.PI;
                if (angleSecondAxis < -Math.PI)
                    angleSecondAxis += 2 * Math.PI;
                else if (angleSecondAxis > Math.PI) angleSecondAxis -= 2 * Math.PI;
                if (angleThirdAxis < -Math.PI)
                    angleThirdAxis += 2 * Math.PI;
                else if (angleThirdAxis > Math.PI) angleThirdAxis -= 2 * Math.PI;
                if (Rep)
                {
                    // The reverse of the mixing step above: the sign of the third angle is
                    // restored and the middle angle is shifted from [0, π] to [-π/2, π/2].
                    angleThirdAxis *= sgn;
                    angleSecondAxis -= Math.PI / 2;
                }

                roll = (float) angleFirstAxis;
                pitch = (float) angleSecondAxis;
                yaw = (float) angleThirdAxis;
            }
            else
            {
                double q02 = V[0] * V[0];
                double q12 = V[1] * V[1];
                double q22 = V[2] * V[2];
                double q32 = V[3] * V[3];
                roll = (float) Math.Atan2(2f * (V[0] * V[1] + V[2] * V[3]), q02 + q32 - q12 - q22); // Roulis
                // Asin needs an argument in [-1,1]. On a quaternion that is not unit length, or
                // after float rounding near ±90°, it can return NaN.
                pitch = (float) Math.Asin(2f * (V[0] * V[2] - V[1] * V[3])); // Tangage
                yaw = (float) Math.Atan2(2f * (V[0] * V[3] + V[1] * V[2]), q02 + q12 - q22 - q32); // Lacet
            }
        }

        /// <summary>
        /// Conversion du quaternion en angles d'Euler
        /// </summary>
        /// <param name="roll">Angle de roulis (degres)</param>
        /// <param name="pitch">Angle de tangage (degres)</param>
        /// <param name="yaw">Angle de lacet (degres)</param>
        /// <param name="sequence">Sequence des angles d'Euler</param>
        /// <remarks>
        /// On trouve les HPR en effectuant la succession des rotations suivantes :
        /// <list type="bullet">
        /// <item>Un lacet de &psi; autour de l'axe Z</item>
        /// <item>Un tangage de &theta; autour de l'axe Y </item>
        /// <item>Un roulis de &phi; autour de l'axe X</item>
        /// </list>
        /// </remarks>
        public void ToEulerDg(out float roll, out float pitch, out float yaw,
            EulerSequences sequence = EulerSequences.XYZ)
        {
            // The radian result is converted afterwards, so degree output follows the same
            // sequence and gimbal-lock rules as ToEuler.
            ToEuler(out roll, out pitch, out yaw, sequence);
            roll = (float) (roll * 180 / Math.PI);
            pitch = (float) (pitch * 180 / Math.PI);
            yaw = (float) (yaw * 180 / Math.PI);
        }

        /// <summary>
        /// Placement de l'angle de rotation en fonction du repere de reference.
        /// </summary>
        public double Angle => 2 * Math.Atan2(Norm(1), V[0]);

        /// <summary>
        /// Placement de l'angle de rotation en degres en fonction du repere de reference.
        /// </summary>
        public double AngleDg => Angle * 180 / Math.PI;

        /// <summary>
        /// Placement du composant de roulis en fonction du repere de reference en radians.
        /// </summary>
        public float Roll
        {
            get
            {
                double q02 = V[0] * V[0];
                double q12 = V[1] * V[1];
                double q22 = V[2] * V[2];
                double q32 = V[3] * V[3];

                return (float) Math.Atan2(2 * (V[0] * V[1] + V[2] * V[3]), q02 + q32 - q12 - q22);
            }
        }

        /// <summary>
        /// Placement du composant de tangage en fonction du repere de reference en radians.
        /// </summary>
        public float Pitch
        {
            get
            {
                // This form equals asin(2(q0q2 − q1q3)) written with atan2, which avoids asin's
                // steep slope near ±90°. It is still NaN when the inside of a square root goes
                // negative, which can happen on a quaternion that is not unit length.
                return (float) (2 * Math.Atan2(Math.Sqrt(1 + 2 * (V[0] * V[2] - V[1] * V[3])),
                    Math.Sqrt(1 - 2 * (V[0] * V[2] - V[1] * V[3]))) - Math.PI / 2);
            }
        }

        /// <summary>
        /// Placement de l'angle de lacet en fonction du repère de référence en radians.
        /// </summary>
        public float Yaw
        {
            get
            {
                double q02 = V[0] * V[0];
                double q12 = V[1] * V[1];
                double q22 = V[2] * V[2];
                double q32 = V[3] * V[3];

                return (float) Math.Atan2(2 * (V[0] * V[3] + V[1] * V[2]), q02 + q12 - q22 - q32);
            }
        }

        /// <summary>
        /// Conjugue du quaternion
        /// </summary>
        /// <param name="q">quaternion à conjuguer</param>
        /// <returns>le conjugue du quaternion</returns>
        public static QuaternionS operator --(QuaternionS q)
        {
            // This operator returns the conjugate instead of subtracting one. Writing q-- replaces
            // q with its conjugate.
            return new QuaternionS(q[0], -q[1], -q[2], -q[3]);
        }

        /// <summary>
        /// Somme de deux quaternions
        /// </summary>
        /// <param name="a">quaternion d'origine</param>
        /// <param name="b">quaternion ajouté</param>
        /// <returns> la somme des deux quaternions</returns>
        /// <remarks>
        /// Les quaternions sont représentés par des vecteurs.
        /// la somme des deux quaternions s'exprime donc de la même manière que la somme
        /// de deux vecteurs. Voir l'opérateur + (VectorS a, VectorS b)
        /// </remarks>
        public static QuaternionS operator +(QuaternionS a, QuaternionS b)
        {
            var q = new QuaternionS();
            // These are plain componentwise operations, not Hamilton operations. The result is
            // always 4-dimensional whatever the operands hold.
            for (var i = 3; i >= 0; i--) q[i] = a[i] + b[i];
            return q;
        }

        /// <summary>
        /// Addition value to quaternion
        /// </summary>
        /// <param name="q">orginal quaternion</param>
        /// <param name="value">value to be added</param>
        /// <returns></returns>
        public static QuaternionS operator +(QuaternionS q, float value)
        {
            var r = new QuaternionS();
            for (var i = 3; i >= 0; i--) r[i] = q[i] + value;
            return r;
        }

        /// <summary>
        /// Addition value to quaternion
        /// </summary>
        /// <param name="value">value to be added</param>
        /// <param name="q">orginal quaternion</param>
        /// <returns></returns>
        public static QuaternionS operator +(float value, QuaternionS q)
        {
            var r = new QuaternionS();
            for (var i = 3; i >= 0; i--) r[i] = q[i] + value;
            return r;
        }

        /// <summary>
        /// Soustraction de deux quaternions
        /// </summary>
        /// <param name="a">quaternion d'origine</param>
        /// <param name="b">quaternion soustrait</param>
        /// <returns> la difference des deux quaternions</returns>
        /// <remarks>
        /// Les quaternions sont représentés par des vecteurs.
        /// la difference des deux quaternions s'exprime donc de la même manière que la difference
        /// de deux vecteurs. Voir l'opérateur - (VectorS a, VectorS b)
        /// </remarks>
        public static QuaternionS operator -(QuaternionS a, QuaternionS b)
        {
            var q = new QuaternionS();
            for (var i = 3; i >= 0; i--) q[i] = a[i] - b[i];
            return q;
        }

        /// <summary>
        /// Difference of vector from quaternion
        /// </summary>
        /// <param name="a">orginal vector</param>
        /// <param name="b">to be substracted</param>
        /// <returns> difference of vector from quaternion</returns>
        public static QuaternionS operator -(QuaternionS a, VectorS b)
        {
            var q = new QuaternionS();
            // b needs at least four components; only the first four are used.
            for (var i = 3; i >= 0; i--) q[i] = a[i] - b[i];
            return q;
        }

        /// <summary>
        /// Quaternion negative
        /// </summary>
        /// <param name="a"></param>
        /// <returns>negative quaternion</returns>
        public static QuaternionS operator -(QuaternionS a)
        {
            var q = new QuaternionS();
            for (var i = 3; i >= 0; i--) q[i] = -a[i];
            return q;
        }

        /// <summary>
        /// Soustraction of value from Quaternion
        /// </summary>
        /// <param name="a">quaternion d'origine</param>
        /// <param name="value">value to be substracted</param>
        /// <returns>value substracted quaternion</returns>
        public static QuaternionS operator -(QuaternionS a, float value)
        {
            var q = new QuaternionS();
            for (var i = 3; i >= 0; i--) q[i] = a[i] - value;
            return q;
        }

        /// <summary>
        /// Produit de deux quaternions
        /// </summary>
        /// <param name="q1">quaternion de multiplication</param>
        /// <param name="q2">quaternion multiplicateur</param>
        /// <returns> le produit des deux quaternions</returns>
        /// <remarks>
        /// Produit de Hamilton (non commutatif). Pour ce produit le nombre de composants 
        /// du quaternion doivent être égal à 4.
        /// </remarks>
        public static QuaternionS operator *(QuaternionS q1, QuaternionS q2)
        {
            var q = new QuaternionS();

            // This is the Hamilton product and it is not commutative: for rotations, q1*q2 applies
            // q2 first, then q1.
            q[0] = q1[0] * q2[0] - q1[1] * q2[1] - q1[2] * q2[2] - q1[3] * q2[3];
            q[1] = q1[0] * q2[1] + q1[1] * q2[0] + q1[2] * q2[3] - q1[3] * q2[2];
            q[2] = q1[0] * q2[2] - q1[1] * q2[3] + q1[2] * q2[0] + q1[3] * q2[1];
            q[3] = q1[0] * q2[3] + q1[1] * q2[2] - q1[2] * q2[1] + q1[3] * q2[0];

            return q;
        }

        /// <summary>
        /// Produit d'un quaternion par un scalaire
        /// </summary>
        /// <param name="q">quaternion multiplié</param>
        /// <param name="a">scalaire multiplicateur</param>
        /// <returns> le produit du quaternion par le scalaire</returns>
        /// <remarks>
        /// Multiplications dans R, la dimension du quaternion resultant est celle 
        /// du quaternion de multiplication
        /// </remarks>
        public static QuaternionS operator *(QuaternionS q, float a)
        {
            var b = new QuaternionS();
            // The loop runs over q.Dim while the result has 4 components, so a q built from an
            // array longer than 4 overflows the result.
            for (var i = q.Dim - 1; i >= 0; i--) b[i] = q[i] * a;
            return b;
        }

        /// <summary>
        /// Produit d'un scalaire par un quaternion
        /// </summary>
        /// <param name="q">quaternion multiplicateur</param>
        /// <param name="a">scalaire multiplié</param>
        /// <returns> le produit du quaternion par le scalaire</returns>
        /// <remarks>
        /// Multiplications dans R, la dimension du quaternion resultant est celle 
        /// du quaternion de multiplication
        /// </remarks>
        public static QuaternionS operator *(float a, QuaternionS q)
        {
            var b = new QuaternionS();
            for (var i = q.Dim - 1; i >= 0; i--) b[i] = q[i] * a;
            return b;
        }

        /// <summary>
        /// Accumulate quaternions to an existing rotation
        /// </summary>
        /// <param name="cumulative">cumulatif quaternion</param>
        /// <param name="newRotation"></param>
        /// <param name="firstRotation"></param>
        /// <returns>A new quaternion</returns>
        public static QuaternionS AccumulateQuaternion(QuaternionS cumulative, QuaternionS newRotation,
            QuaternionS firstRotation)
        {
            // q and -q encode the same rotation. Flipping samples that point away from the
            // reference before adding keeps them in one hemisphere, so they do not cancel each
            // other in the sum.
            if (newRotation.Dot(firstRotation) < 0)
            {
                newRotation = -newRotation;
            }

            return cumulative + newRotation;
        }

        /// <summary>
        /// Average a cumulative quaternion for count
        /// </summary>
        /// <param name="cumulative"></param>
        /// <param name="count"></param>
        /// <returns> averaged quaternion</returns>
        public static QuaternionS AverageQuaternion(QuaternionS cumulative, int count)
        {
            // The result is normalised after scaling, so the 1/count factor only changes the
            // magnitude. A count of 0 gives an infinite factor, and a sum of zero gives NaN.
            var q = 1.0f / count * cumulative;
            q.Normalize();
            return q;
        }

        /// <summary>
        /// Interpolation lineraire spherique.
        /// </summary>
        /// <param name="q0">quaternion de base.</param>
        /// <param name="q1">quaternion de destination.</param>
        /// <param name="u">parametre u variant entre 0 et 1.</param>
        /// <returns>nouveau quaternion compris entre q0 et q1</returns>
        public static QuaternionS Slerp(QuaternionS q0, QuaternionS q1, double u)
        {
            return q0.Slerp(q1, u);
        }

        /// <summary>
        /// Interpolation lineraire spherique.
        /// </summary>
        /// <param name="q">Quaternion finale.</param>
        /// <param name="u">Valeur d'interpolation.</param>
        /// <returns>Une valeur interpolée</returns>
        public QuaternionS Slerp(QuaternionS q, double u)
        {
            // Dot is expected to be within [-1,1], so both quaternions should be unit length. When
            // they are equal, alpha is 0 and the two ends are blended linearly instead. There is no flip
            // to the shorter arc when Dot is negative.
            var alpha = (float) Math.Acos(Math.Min(Dot(q), 1.0));
            if (alpha == 0) return (float) (1 - u) * this + (float) u * q;

            return (float) (Math.Sin((1 - u) * alpha) / Math.Sin(alpha)) * this +
                   (float) (Math.Sin(u * alpha) / Math.Sin(alpha)) * q;
        }


        /// <summary>
        /// Affiche le quaternion
        /// </summary>
        /// <remarks>Affiche les composants du quaternion sous la forme X,Y,Z,W.</remarks>
        public override string ToString()
        {
            // The scalar W is printed last even though it is stored at index 0.
            return $"X: {X},Y: {Y},Z: {Z},W: {W}";
        }
    }
}
