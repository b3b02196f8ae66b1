using System.Collections.Generic;

namespace Ralralin.B3D
{
    /// <summary>The 3D models a project uses, as it saves and finds them: by model name and part instance name.</summary>
    public class CProject
    {
        public CProject(Model3Ds models) { MyModels = new CModels(models); }

        public CModels MyModels { get; }

        /// <summary>The part named instanceName of the model named modelName, or null.</summary>
        public Model3DParts? GetPart(string modelName, string instanceName)
        {
            foreach (Model3DProperties model in MyModels.Models)
                if (model.Name == modelName && model.ModelName == instanceName)
                    return model.Model3DPart;
            return null;
        }
    }

    public class CModels
    {
        public CModels(Model3Ds models) { Models = models; }

        public Model3Ds Models { get; }

        public CExportModel getExportModelNamed(string name)
        {
            foreach (Model3DProperties model in Models)
                if (model.Name == name)
                    return new CExportModel { ModelName = name };
            return null;
        }
    }

    public class CExportModel
    {
        public const string XmlElem_ModelName = "ModelName";
        public string ModelName;
    }

    public class CExportPartInstance
    {
        public const string XmlElem_InstanceName = "InstanceName";
        public string InstanceName;
    }

    /// <summary>A part's model in the human body set, and the name it is saved under.</summary>
    public static class Model3DPartsExtensions
    {
        extension(Model3DParts? part)
        {
            public Model3DProperties ParentModel => part is null ? null : Model3Ds.HumanParts[part.Value];
            public CExportPartInstance customExportInstance => part is null ? null : new CExportPartInstance { InstanceName = part.Value.ToString() };
        }
    }
}
