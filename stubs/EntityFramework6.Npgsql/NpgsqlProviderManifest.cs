// Stands in for the EntityFramework6.Npgsql provider (NuGet EntityFramework6.Npgsql), which is not served here.
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace Npgsql
{
    /// <summary>
    /// The PostgreSQL types that the models map to. There is no one-byte type: a byte is stored
    /// in a smallint.
    /// </summary>
    internal class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        internal const string Token = "15";

        /// <summary>
        /// Declares only seven store types, where the real provider manifest also declares types
        /// such as numeric, double precision, uuid and timestamptz.
        /// </summary>
        private const string Manifest = @"<ProviderManifest Namespace=""Npgsql"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest"">
  <Types>
    <Type Name=""bigint"" PrimitiveTypeKind=""Int64"" />
    <Type Name=""integer"" PrimitiveTypeKind=""Int32"" />
    <Type Name=""smallint"" PrimitiveTypeKind=""Int16"" />
    <Type Name=""boolean"" PrimitiveTypeKind=""Boolean"" />
    <Type Name=""text"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength Minimum=""1"" Maximum=""2147483647"" DefaultValue=""2147483647"" Constant=""false"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""bytea"" PrimitiveTypeKind=""Binary"">
      <FacetDescriptions>
        <MaxLength Minimum=""1"" Maximum=""2147483647"" DefaultValue=""2147483647"" Constant=""false"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""timestamp"" PrimitiveTypeKind=""DateTime"">
      <FacetDescriptions>
        <Precision Minimum=""0"" Maximum=""6"" DefaultValue=""6"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
  </Types>
</ProviderManifest>";

        public NpgsqlProviderManifest() : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
            => WithFacets(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind), storeType);

        public override TypeUsage GetStoreType(TypeUsage edmType)
            => WithFacets(StoreTypeNameToStorePrimitiveType[SqlGenerator.StoreTypeName(((PrimitiveType)edmType.EdmType).PrimitiveTypeKind)], edmType);

        /// <summary>
        /// Gives null for every information kind, whereas the real manifest returns its store
        /// schema definition and mapping documents.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) => null;

        /// <summary>
        /// A list of values that a query compares with becomes IN (...).
        /// </summary>
        public override bool SupportsInExpression() => true;

        /// <summary>
        /// The type with the length of the other, where it has one.
        /// </summary>
        private static TypeUsage WithFacets(PrimitiveType type, TypeUsage other)
        {
            var maxLength = other.Facets.TryGetValue("MaxLength", false, out var facet) && facet.Value is int length ? length : (int?)null;
            switch (type.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    return maxLength == null ? TypeUsage.CreateStringTypeUsage(type, true, false) : TypeUsage.CreateStringTypeUsage(type, true, false, maxLength.Value);
                case PrimitiveTypeKind.Binary:
                    return maxLength == null ? TypeUsage.CreateBinaryTypeUsage(type, false) : TypeUsage.CreateBinaryTypeUsage(type, false, maxLength.Value);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(type);
            }
        }
    }
}
