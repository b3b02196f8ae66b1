using System;
using SlimDX;
using SlimDX.Direct3D9;
using System.Drawing;

namespace Ralralin.B3D
{
    /// <summary>
    /// Device light slots are fixed: 0 is the directional light, 1 is the camera spot, and 2 onward
    /// is spot i at slot i + 2.
    /// </summary>
    public class LightsManager
    {
        private bool directionalLightEnabled; // Indique si la lumière directionnelle est activée
        private bool spotLightsEnabled; // Indique si les lumières seconaires (spot) sont activées
        private bool cameraSpotLightEnabled; // Indique si la lumière spot de la caméra est activée
        private Color directionalLightColor;
        private Color spotLightsColor;
        private Color cameraSpotLightColor;
        private float directionalLightAmbient;
        private float spotLightsAmbient;
        private int spotLightsLines;
        private int spotLightsColumns;
        private int spotLightsCount;
        private bool[] spotLightEnabled; // Tableau indiquant si chaque lumière spot individuelle est activée
        private bool[] spotLightlamps;
        private Color[] spotLightColors; // Tableau stockant les couleurs de chaque lumière spot individuelle
        private float[] spotLightInnerAngles; // Stockage des angles d'intérieur de chaque spot
        private float[] spotLightOuterAngles; // Stockage des angles d'extérieur de chaque spot
        private Vector3[] spotLightPositions;
        private Vector3[] spotLightDirections;
        private RectangleF distributedArea;
        private float cameraSpotLightInnerAngle;
        private float cameraSpotLightOuterAngle;
        private float directionalLightR;
        private Color directionalLightDirColor;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public LightsManager()
        {
            // spotCount stays at -1 here, so no per-spot array is allocated and the RestoreLights
            // loop does nothing. Only the (lines, columns) constructor makes the per-spot methods
            // usable.
            ResetLights();
            RestoreLights();
        }

        /// <summary>
        /// Initialise les valeurs de la classe aux valeur par défaut.
        /// </summary>
        /// <param name="spotLines">Nombre de lignes de spots source de départ.</param>
        /// <param name="spotColumns">Nombre de colonnes de spots source de départ.</param>
        public LightsManager(int spotLines, int spotColumns)
        {
            // The arrays are sized lines * columns. A product of zero or less leaves them
            // unallocated. ResetLights must run before RestoreLights, because RestoreLights fills
            // the arrays.
            ResetLights(spotLines * spotColumns);
            RestoreLights();

            spotLightsLines = spotLines;
            spotLightsColumns = spotColumns;
        }

        /// <summary>
        /// Reinitialise les lumières par défaut.
        /// </summary>
        private void ResetLights(int spotCount = -1)
        {
            spotLightsCount = spotCount;

            if (spotCount > 0)
            {

                spotLightEnabled = new bool[spotCount];
                spotLightlamps = new bool[spotCount];
                spotLightColors = new Color[spotCount];
                spotLightInnerAngles = new float[spotCount];
                spotLightOuterAngles = new float[spotCount];
                spotLightPositions = new Vector3[spotCount];
                spotLightDirections = new Vector3[spotCount];
            }
        }

        /// <summary>
        /// Restore light to default values.
        /// </summary>
        public void RestoreLights()
        {
            directionalLightEnabled = false;
            directionalLightColor = Color.White;
            directionalLightDirColor = Color.White;
            directionalLightR = 1.0f;
            directionalLightAmbient = 0.25f;
            spotLightsEnabled = false;
            spotLightsColor = Color.White;
            spotLightsAmbient = 0.0f;

            for (int i = 0; i < spotLightsCount; i++)
            {
                spotLightEnabled[i] = false;
                spotLightColors[i] = Color.White;
                // The default cone is PI radians for both the inner and the outer angle.
                spotLightInnerAngles[i] = (float)Math.PI;
                spotLightOuterAngles[i] = (float)Math.PI;
            }

            cameraSpotLightEnabled = false;
            cameraSpotLightColor = Color.White;
            // The camera spot defaults to an inner cone of PI/8 (22.5°) and an outer cone of PI/4
            // (45°).
            cameraSpotLightInnerAngle = (float)Math.PI / 8f;
            cameraSpotLightOuterAngle = (float)Math.PI / 4;
        }

        /// <summary>
        /// Allumer/Eteindre une source de lumière située au niveau de la caméra.
        /// </summary>
        public bool CameraDirectionalLightEnabled
        {
            // This reads and writes the same field as CameraSpotLightEnabled.
            get => cameraSpotLightEnabled;
            set => cameraSpotLightEnabled = value;
        }

        /// <summary>
        /// Allumer/Eteindre la lumière directionnelle.
        /// </summary>
        public bool DirectionalLightEnabled
        {
            get => directionalLightEnabled;
            set => directionalLightEnabled = value;
        }

        /// <summary>
        /// Couleur de la lumière directionnelle.
        /// </summary>
        public Color DirectionalLightColor
        {
            get => directionalLightColor;
            set => directionalLightColor = value;
        }

        /// <summary>
        /// Direction de la source de lumière directionnelle.
        /// </summary>
        public Vector3 DiretionalLightDir { get; set; }

        /// <summary>
        /// Allumer/Eteindre une des spots (lumière secondaires) situé au niveau de la caméra.
        /// </summary>
        public bool CameraSpotLightEnabled
        {
            get => cameraSpotLightEnabled;
            set => cameraSpotLightEnabled = value;
        }

        public float CameraSpotLightInnerAngle
        {
            get => cameraSpotLightInnerAngle;
            set => cameraSpotLightInnerAngle = value;
        }

        public float CameraSpotLightOuterAngle
        {
            get => cameraSpotLightOuterAngle;
            set => cameraSpotLightOuterAngle = value;
        }

        /// <summary>
        /// Couleur de la lumière de la spot située au niveau de la caméra.
        /// </summary>
        public Color CameraSpotLightColor
        {
            get => cameraSpotLightColor;
            set => cameraSpotLightColor = value;
        }

        public Vector3 CameraSpotLightPos { get; set; }

        public Vector3 CameraSpotLightDir { get; set; }

        /// <summary>
        /// Allume/Eteint la lumière spéculaire (lumière situé au niveau de la caméra).
        /// </summary>
        /// <param name="enable">Valeur de vérité.</param>
        /// <param name="lightColor">Couleur de la lumière spéculaire.</param>
        /// <param name="innerAngle">Angle en radian.</param>
        /// <param name="outerAngle">Angle en radian.</param>
        public void SetCameraSpotLight(bool enable, Color lightColor, float innerAngle, float outerAngle)
        {
            cameraSpotLightEnabled = enable;
            cameraSpotLightColor = lightColor;
            cameraSpotLightInnerAngle = innerAngle;
            cameraSpotLightOuterAngle = outerAngle;
        }

        public bool SpotLightsEnabled
        {
            set
            {
                spotLightsEnabled = value;
            }
        }

        /// <summary>
        /// Configuration de la source de la lumière directionnelle.
        /// </summary>
        /// <param name="dev">Device actuel</param>
        public void SetupDirectionalLight(Device dev)
        {
            // The ambient is a grey with alpha 1. The default of 0.25 gives about 64 on each
            // channel.
            Vector4 AMBIENT = new Vector4(directionalLightAmbient, directionalLightAmbient, directionalLightAmbient, 1.0f);

            // An identity view and world make the device read DiretionalLightDir exactly as it is
            // given.
            dev.SetTransform(TransformState.View, Matrix.Identity);
            dev.SetTransform(TransformState.World, Matrix.Identity);

            dev.SetRenderState(RenderState.ZEnable, ZBufferType.UseZBuffer);
            dev.SetRenderState(RenderState.NormalizeNormals, true);
            dev.SetRenderState(RenderState.Ambient, new SlimDX.Color4(AMBIENT).ToArgb());
            dev.SetRenderState(RenderState.Lighting, true);

            dev.SetRenderState(RenderState.SpecularEnable, true);

            if (directionalLightEnabled)
            {
                // Only the red channel is scaled by directionalLightR. For example, R = 200 with a
                // factor of 0.5 gives 200/255 * 0.5 ≈ 0.39, while green and blue stay at their
                // plain /255 values.
                dev.SetLight(0, new Light() { Type = LightType.Directional, Direction = DiretionalLightDir, Range = 30.0f, Ambient = new Color4(1.0f, directionalLightAmbient, directionalLightAmbient, directionalLightAmbient), Attenuation1 = 0.0f, Diffuse = new Color4((float)directionalLightColor.R / 255 * directionalLightR, (float)directionalLightColor.G / 255, (float)directionalLightColor.B / 255) });
                dev.EnableLight(0, true);
            }
            else
                dev.EnableLight(0, false);
        }


        /// <summary>
        /// Configuration de la lumière de la spot au niveau de la caméra.
        /// </summary>
        /// <param name="dev">Device actuel.</param>
        /// <param name="range">Force/Range de la lumière..</param>
        public void SetupCameraSpotLight(Device dev, float range)
        {
            if (cameraSpotLightEnabled)
            {
                Light light = new Light()
                {
                    Type = LightType.Spot,
                    Diffuse = new Color4(cameraSpotLightColor),
                    Direction = CameraSpotLightDir,
                    Theta = cameraSpotLightInnerAngle,
                    Phi = cameraSpotLightOuterAngle,
                    Position = CameraSpotLightPos,
                    Range = range
                };

                dev.SetLight(1, light);
                dev.EnableLight(1, true);
            }
            else
                dev.EnableLight(1, false);


        }

        public void SetupSpotLights(Device dev, Matrix world, float range)
        {
            // This replaces the ambient set by SetupDirectionalLight, so the call order decides
            // which one applies. The default of 0 gives black.
            dev.SetRenderState(RenderState.Ambient, Color.FromArgb(255, (int)(spotLightsAmbient * 255), (int)(spotLightsAmbient * 255), (int)(spotLightsAmbient * 255)).ToArgb());

            if (spotLightsEnabled)
            {
                for (int i = 0; i < spotLightsCount; i++)
                {
                    // The transforms are set before each light, so its position and direction are
                    // taken in the given world space.
                    dev.SetTransform(TransformState.World, world);
                    dev.SetTransform(TransformState.View, Matrix.Identity);

                    if (spotLightEnabled[i])
                    {
                        Light light = new Light()
                        {
                            Type = LightType.Spot,
                            Diffuse = new Color4(255, (float)spotLightColors[i].R / 255, (float)spotLightColors[i].G / 255, (float)spotLightColors[i].B / 255),
                            Specular = new Color4(255, 1f, 1f, 1f),
                            Direction = spotLightDirections[i],
                            Theta = spotLightInnerAngles[i],
                            Phi = spotLightOuterAngles[i],
                            Position = spotLightPositions[i],
                            Range = range
                        };
                        // The spot uses slot i + 2 so it never overwrites slot 0 or slot 1.
                        dev.SetLight(i + 2, light);
                        dev.EnableLight(i + 2, true);
                        // spotLightlamps records which slots are on the device. Disabling then
                        // only touches slots that were actually enabled.
                        spotLightlamps[i] = true;
                    }
                    else
                    {
                        if (spotLightlamps[i])
                        {
                            dev.EnableLight(i + 2, false);
                            spotLightlamps[i] = false;
                        }
                    }
                }
            }
            else
            {
                // When all spots are turned off, only slots recorded as lit are switched off.
                for (int i = 0; i < spotLightsCount; i++)
                {
                    if (spotLightlamps[i])
                    {
                        dev.EnableLight(i + 2, false);
                        spotLightlamps[i] = false;
                    }
                }
            }
        }

        private void SpotLightTilesInit()
        {

        }

        /// <summary>
        /// Distribue les spot sur le zone en grille.
        /// </summary>
        /// <param name="zone">Coordonnée de la zone à remplir.</param>
        /// <param name="spotLines">Nombre de lignes de spots à répartir.</param>
        /// <param name="spotColumns">Nombre de colonnes de spots à répartir.</param>
        /// <param name="spotLightsHeight">Hauteur des spots.</param>
        /// <param name="spotLightsColor">Couleur des spots.</param>
        /// <param name="innerAngle">Angle interne des spots (cône intérieur) en radian.</param>
        /// <param name="outerAngle">Angle externe des spots (cône extérieur) en radian.</param>
        public void DistributeSpotLightsGrid(RectangleF zone, int spotLines, int spotColumns, float spotLightsHeight,
            Color spotLightsColor, float innerAngle, float outerAngle)
        {
            spotLightsLines = spotLines;
            spotLightsColumns = spotColumns;

            // Lines are spread over the width and columns over the height. At least two of each
            // are needed for a finite step. For example, a width of 10 with 3 lines gives a step
            // of 5, so x = Left, Left + 5 and Left + 10.
            float stepX = zone.Width / (spotLines - 1);
            float stepY = zone.Height / (spotColumns - 1);
            float x = zone.Left; // X du premier spot
            int spotNum = 0;

            for (int i = 0; i < spotLines; i++, x += stepX)
            {
                // Each line starts at zone.Top and moves by stepY.
                float y = zone.Top;

                // spotNum has to stay below the array size set at construction, which is lines *
                // columns.
                for (int j = 0; j < spotColumns; j++, y += stepY)
                {
                    spotLightColors[spotNum] = spotLightsColor;
                    spotLightInnerAngles[spotNum] = innerAngle;
                    spotLightOuterAngles[spotNum] = outerAngle;
                    SetSpotLight(spotNum++, true, new Vector3(x, spotLightsHeight, y), new Vector3(0f, -1f, 0f));
                }
            }
        }

        /// <summary>
        /// Distribue les spot sur le zone en lignes décalées.
        /// </summary>
        /// <param name="zone">Coordonnée de la zone à remplir.</param>
        /// <param name="lineCount">Nombre de lignes de spots à répartir.</param>
        /// <param name="columnCount">Nombre de colonnes de spots à répartir.</param>
        /// <param name="spotLightsHeight">Hauteur des spots.</param>
        /// <param name="spotLightsColor">Couleur des spots.</param>
        /// <param name="innerAngle">Angle interne des spots (cône intérieur) en radian.</param>
        /// <param name="outerAngle">Angle externe des spots (cône extérieur) en radian.</param>
        public void DistributeSpotLightsStaggeredLines(RectangleF zone, int lineCount, int columnCount, float spotLightsHeight,
            Color spotLightsColor, float innerAngle, float outerAngle)
        {
            spotLightsLines = lineCount;
            spotLightsColumns = columnCount;

            float stepX = zone.Width / (lineCount - 1);
            float stepY = zone.Height / (columnCount - 1);
            float x = zone.Left; // X du premier spot
            int spotNum = 0;

            for (int i = 0; i < lineCount; i++, x += stepX)
            {
                // Odd lines start half a step earlier and hold one more spot. The total is lines *
                // columns + lines / 2, so 3 lines of 4 give 4 + 5 + 4 = 13.
                float y = zone.Top - (float)(i % 2 == 0 ? 0 : stepY / 2);

                for (int j = 0; j < (i % 2 == 0 ? columnCount : columnCount + 1); j++, y += stepY)
                {
                    spotLightColors[spotNum] = spotLightsColor;
                    spotLightInnerAngles[spotNum] = innerAngle;
                    spotLightOuterAngles[spotNum] = outerAngle;
                    SetSpotLight(spotNum++, true, new Vector3(x, spotLightsHeight, y), new Vector3(0f, -1f, 0f));
                }
            }
        }

        /// <summary>
        /// Distribute spotlights on specified zone.
        /// </summary>
        /// <param name="zone">Coordinates of the zone to fill.</param>
        /// <param name="spotLightsHeight">Height of spotlights.</param>
        /// <param name="maxSpotOnY">Maximum number of spotlights on Y axis.</param>
        /// <param name="maxSpotOnX">Maximum number of spotlights on X axis.</param>
        /// <param name="spotLightsColor">Spotlights color.</param>
        /// <param name="innerAngle">Spotlights inner core angle in radian.</param>
        /// <param name="outerAngle">Spotlights outer core angle in radian.</param>
        /// <param name="spotBeamDiameter">Diameter of the spotlight beam to ensure filling without any gaps.</param>
        public void DistributeSpotLightsQuinconce(RectangleF zone, float spotLightsHeight, int maxSpotOnY, int maxSpotOnX,
            Color spotLightsColor, float innerAngle, float outerAngle, float spotBeamDiameter)
        {
            // For a beam diameter D, the outer hexagon radius is D / (2√3) and the inner radius is
            // D / 4. For example, D = 6.93 gives an outer radius of 2, an inner radius of 1.73,
            // stepY = 3.46 and stepX = 3.
            float hexExtRadius = spotBeamDiameter / (float)Math.Sqrt(3) / 2;
            float hexIntRadius = hexExtRadius / 2 * (float)Math.Sqrt(3);
            float stepY = 2 * hexIntRadius;
            float stepX = 1.5f * hexExtRadius;
            float hexYStart = 0f;
            float hexXStart = 0f;
            // These deltas centre the pattern inside the zone by splitting the leftover space
            // equally on both sides.
            float deltaX = (zone.Width - stepX * (maxSpotOnX - 1)) / 2 + zone.Left;
            float deltaY = (zone.Height - stepY * (maxSpotOnY - 1)) / 2 + zone.Top;
            int spotNum = 0;

            // This throws when the pattern is larger than the zone on either axis.
            if (deltaY < zone.Top || deltaX < zone.Left)
                throw new InvalidOperationException("Les spotlights ne peuvent pas être contenus et répartis uniformémént dans la zone à couvrir.");

            for (int j = 0; j < maxSpotOnY; j++)
            {
                hexYStart = j * stepY + deltaY;

                for (int i = 0; i < maxSpotOnX; i++)
                {
                    hexXStart = i * stepX + deltaX;
                    // Even columns are raised by the inner radius, which produces the hexagonal
                    // interlock. The row base computed above is overwritten here.
                    if (i % 2 == 0) hexYStart = j * stepY + deltaY + hexIntRadius;
                    else hexYStart = j * stepY + deltaY;

                    // maxSpotOnX * maxSpotOnY spots are written, and this must not exceed the
                    // allocated spot count.
                    spotLightColors[spotNum] = spotLightsColor;
                    spotLightInnerAngles[spotNum] = innerAngle;
                    spotLightOuterAngles[spotNum] = outerAngle;
                    SetSpotLight(spotNum++, true, new Vector3(hexXStart, spotLightsHeight, hexYStart), new Vector3(0f, -1f, 0f));
                }
            }
        }

        /// <summary>
        /// Set spot lights parameters.
        /// </summary>
        public void SetSpotLight(int spotNum, bool enable, Vector3 position, Vector3 direction)
        {
            // spotNum must be within the range allocated by the constructor.
            spotLightEnabled[spotNum] = enable;
            spotLightPositions[spotNum] = position;
            spotLightDirections[spotNum] = direction;

            if (spotLightEnabled[spotNum])
            {
                // The light uses white diffuse and specular colours, a fixed range of 250, and
                // this spot's stored cone angles.
                Light light = new Light()
                {
                    Type = LightType.Spot,
                    Diffuse = new Color4(255, 1f, 1f, 1f),
                    Specular = new Color4(255, 1f, 1f, 1f),
                    Direction = direction,
                    Theta = spotLightInnerAngles[spotNum],
                    Phi = spotLightOuterAngles[spotNum],
                    Position = position,
                    Range = 250f
                };
            }
        }
    }
}
