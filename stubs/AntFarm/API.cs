/*
 * Stand-in for the AntFarm API (AntFarm.API), which is not served: a small working replacement for
 * the members the project calls. Data sets keep their settings, attributes and records; committed
 * data sets are listed in AntFarmAPI.DataSets. The API's refusals surface as APIException.
 */
namespace AntFarm.API
{
    public enum ObjectType
    {
        None
    }

    public enum APIExceptionCode
    {
        None,
        Canceled,
        Success,
        Warning,
        Failed,
        Information,
        Exclamation
    }

    public class APIException : Exception
    {
        public APIExceptionCode Code { get; }

        public APIException(APIExceptionCode code, string message) : base(message)
        {
            Code = code;
        }
    }

    public readonly struct APIColour
    {
        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public APIColour(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }
    }

    public class APIAttribute
    {
        public string Name { get; }
        public Type DataType { get; }

        internal APIAttribute(string name, Type dataType)
        {
            Name = name;
            DataType = dataType;
        }
    }

    public class APIRecord
    {
        /// <summary>
        /// The document object (or group) the record describes.
        /// </summary>
        public Guid ComponentId { get; }
        public Dictionary<APIAttribute, object> Values { get; } = new Dictionary<APIAttribute, object>();

        public APIRecord(Guid componentId)
        {
            ComponentId = componentId;
        }
    }

    public class APIDataSetSettings
    {
        public ObjectType ObjectType { get; internal set; }
        public APIColour Colour { get; internal set; }
        public int TextHeight { get; internal set; }
    }

    public class APIDataSet
    {
        readonly List<APIAttribute> attributes = new List<APIAttribute>();

        public string Name { get; }
        public APIDataSetSettings Settings { get; }
        public Dictionary<Guid, APIRecord> Records { get; } = new Dictionary<Guid, APIRecord>();
        public bool CheckedIn { get; internal set; }

        internal APIDataSet(string name, APIDataSetSettings settings)
        {
            Name = name;
            Settings = settings;
        }

        public List<APIAttribute> GetAttributes() => new List<APIAttribute>(attributes);

        public void UpdateAttributes(List<APIAttribute> newAttributes)
        {
            attributes.Clear();
            attributes.AddRange(newAttributes);
        }

        /// <summary>
        /// Merging adds to the records already held; otherwise the given records replace them.
        /// </summary>
        public void UpdateRecords(Dictionary<Guid, APIRecord> records, bool merge)
        {
            if (!merge)
            {
                Records.Clear();
            }

            foreach (KeyValuePair<Guid, APIRecord> record in records)
            {
                Records[record.Key] = record.Value;
            }
        }
    }

    public class APISchema
    {
        readonly List<APIDataSet> dataSets = new List<APIDataSet>();

        public void DataSetAdd(APIDataSet dataSet)
        {
            dataSets.Add(dataSet);
        }

        public void Commit(bool undoable)
        {
            AntFarmAPI.DataSets.AddRange(dataSets);
            dataSets.Clear();
        }
    }

    public static class AntFarmAPI
    {
        /// <summary>
        /// Every committed data set, in commit order.
        /// </summary>
        public static List<APIDataSet> DataSets { get; } = new List<APIDataSet>();

        public static APISchema SchemaNew(Guid apiId, bool undoable) => new APISchema();

        public static APIDataSetSettings DataSetSettingsNew(Guid apiId, ObjectType objectType, bool locked, APIColour colour, int textHeight, bool hidden)
        {
            return new APIDataSetSettings { ObjectType = objectType, Colour = colour, TextHeight = textHeight };
        }

        public static APIDataSet DataSetNew(Guid apiId, string name, APIDataSetSettings settings)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new APIException(APIExceptionCode.Failed, "A data set needs a name.");
            }

            return new APIDataSet(name, settings);
        }

        public static APIAttribute AttributeNew(Guid apiId, string name, Type dataType)
        {
            return new APIAttribute(name, dataType);
        }

        public static void DataSetCheckIn(APIDataSet dataSet)
        {
            dataSet.CheckedIn = true;
        }
    }
}
