#pragma warning disable 1591

[assembly: global::System.Data.Objects.DataClasses.EdmSchemaAttribute()]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("ComercioModel", "FK_SUBCATEGORIA_Categoria", "Categoria", global::System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(EComerce.Categoria), "SUBCATEGORIA", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(EComerce.SUBCATEGORIA))]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("ComercioModel", "FK_PRODUTOS_SUBCATEGORIA", "SUBCATEGORIA", global::System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(EComerce.SUBCATEGORIA), "PRODUTOS", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(EComerce.PRODUTOS))]

namespace EComerce
{
    #region Contexts
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class ComercioEntities : global::System.Data.Objects.ObjectContext
    {
        #region Constructors
    
        /// <summary>
        /// Initializes a new ComercioEntities object using the connection string found in the 'ComercioEntities' section of the application configuration file.
        /// </summary>
        public ComercioEntities() : base("name=ComercioEntities", "ComercioEntities")
        {
        }
    
        /// <summary>
        /// Initialize a new ComercioEntities object.
        /// </summary>
        public ComercioEntities(string connectionString) : base(connectionString, "ComercioEntities")
        {
        }
    
        /// <summary>
        /// Initialize a new ComercioEntities object.
        /// </summary>
        public ComercioEntities(global::System.Data.EntityClient.EntityConnection connection) : base(connection, "ComercioEntities")
        {
        }

        #endregion
        #region ObjectQuery Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public global::System.Data.Objects.ObjectQuery<Categoria> Categoria
        {
            get
            {
                if ((this._Categoria == null))
                {
                    this._Categoria = base.CreateQuery<Categoria>("[Categoria]");
                }
                return this._Categoria;
            }
        }
        private global::System.Data.Objects.ObjectQuery<Categoria> _Categoria;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public global::System.Data.Objects.ObjectQuery<PRODUTOS> PRODUTOS
        {
            get
            {
                if ((this._PRODUTOS == null))
                {
                    this._PRODUTOS = base.CreateQuery<PRODUTOS>("[PRODUTOS]");
                }
                return this._PRODUTOS;
            }
        }
        private global::System.Data.Objects.ObjectQuery<PRODUTOS> _PRODUTOS;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public global::System.Data.Objects.ObjectQuery<SUBCATEGORIA> SUBCATEGORIA
        {
            get
            {
                if ((this._SUBCATEGORIA == null))
                {
                    this._SUBCATEGORIA = base.CreateQuery<SUBCATEGORIA>("[SUBCATEGORIA]");
                }
                return this._SUBCATEGORIA;
            }
        }
        private global::System.Data.Objects.ObjectQuery<SUBCATEGORIA> _SUBCATEGORIA;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public global::System.Data.Objects.ObjectQuery<sysdiagrams> sysdiagrams
        {
            get
            {
                if ((this._sysdiagrams == null))
                {
                    this._sysdiagrams = base.CreateQuery<sysdiagrams>("[sysdiagrams]");
                }
                return this._sysdiagrams;
            }
        }
        private global::System.Data.Objects.ObjectQuery<sysdiagrams> _sysdiagrams;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public global::System.Data.Objects.ObjectQuery<Usuario> Usuario
        {
            get
            {
                if ((this._Usuario == null))
                {
                    this._Usuario = base.CreateQuery<Usuario>("[Usuario]");
                }
                return this._Usuario;
            }
        }
        private global::System.Data.Objects.ObjectQuery<Usuario> _Usuario;

        #endregion
        #region AddTo Methods
    
        /// <summary>
        /// Adds a new object to the Categoria EntitySet.
        /// </summary>
        public void AddToCategoria(Categoria categoria)
        {
            base.AddObject("Categoria", categoria);
        }
    
        /// <summary>
        /// Adds a new object to the PRODUTOS EntitySet.
        /// </summary>
        public void AddToPRODUTOS(PRODUTOS pRODUTOS)
        {
            base.AddObject("PRODUTOS", pRODUTOS);
        }
    
        /// <summary>
        /// Adds a new object to the SUBCATEGORIA EntitySet.
        /// </summary>
        public void AddToSUBCATEGORIA(SUBCATEGORIA sUBCATEGORIA)
        {
            base.AddObject("SUBCATEGORIA", sUBCATEGORIA);
        }
    
        /// <summary>
        /// Adds a new object to the sysdiagrams EntitySet.
        /// </summary>
        public void AddTosysdiagrams(sysdiagrams sysdiagrams)
        {
            base.AddObject("sysdiagrams", sysdiagrams);
        }
    
        /// <summary>
        /// Adds a new object to the Usuario EntitySet.
        /// </summary>
        public void AddToUsuario(Usuario usuario)
        {
            base.AddObject("Usuario", usuario);
        }

        #endregion
    }

    #endregion
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ComercioModel", Name="Categoria")]
    public class Categoria : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Categoria object.
        /// </summary>
        /// <param name="categoriaID">Initial value of the CategoriaID property.</param>
        /// <param name="nome">Initial value of the Nome property.</param>
        public static Categoria CreateCategoria(global::System.Int32 categoriaID, global::System.String nome)
        {
            Categoria categoria = new Categoria();
            categoria.CategoriaID = categoriaID;
            categoria.Nome = nome;
            return categoria;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 CategoriaID
        {
            get
            {
                return _CategoriaID;
            }
            set
            {
                this.ReportPropertyChanging("CategoriaID");
                this._CategoriaID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoriaID");
            }
        }
        private global::System.Int32 _CategoriaID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Nome
        {
            get
            {
                return _Nome;
            }
            set
            {
                this.ReportPropertyChanging("Nome");
                this._Nome = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Nome");
            }
        }
        private global::System.String _Nome;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ComercioModel", "FK_SUBCATEGORIA_Categoria", "SUBCATEGORIA")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<SUBCATEGORIA> SUBCATEGORIA
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SUBCATEGORIA>("ComercioModel.FK_SUBCATEGORIA_Categoria", "SUBCATEGORIA");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SUBCATEGORIA>("ComercioModel.FK_SUBCATEGORIA_Categoria", "SUBCATEGORIA", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ComercioModel", Name="PRODUTOS")]
    public class PRODUTOS : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new PRODUTOS object.
        /// </summary>
        /// <param name="iDPRODUTO">Initial value of the IDPRODUTO property.</param>
        /// <param name="nOME">Initial value of the NOME property.</param>
        /// <param name="pRECOSEMCOMISSAO">Initial value of the PRECOSEMCOMISSAO property.</param>
        /// <param name="uNIDADE">Initial value of the UNIDADE property.</param>
        /// <param name="aTIVO">Initial value of the ATIVO property.</param>
        public static PRODUTOS CreatePRODUTOS(global::System.Int32 iDPRODUTO, global::System.String nOME, global::System.Decimal pRECOSEMCOMISSAO, global::System.String uNIDADE, global::System.Boolean aTIVO)
        {
            PRODUTOS pRODUTOS = new PRODUTOS();
            pRODUTOS.IDPRODUTO = iDPRODUTO;
            pRODUTOS.NOME = nOME;
            pRODUTOS.PRECOSEMCOMISSAO = pRECOSEMCOMISSAO;
            pRODUTOS.UNIDADE = uNIDADE;
            pRODUTOS.ATIVO = aTIVO;
            return pRODUTOS;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 IDPRODUTO
        {
            get
            {
                return _IDPRODUTO;
            }
            set
            {
                this.ReportPropertyChanging("IDPRODUTO");
                this._IDPRODUTO = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IDPRODUTO");
            }
        }
        private global::System.Int32 _IDPRODUTO;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String NOME
        {
            get
            {
                return _NOME;
            }
            set
            {
                this.ReportPropertyChanging("NOME");
                this._NOME = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("NOME");
            }
        }
        private global::System.String _NOME;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Decimal PRECOSEMCOMISSAO
        {
            get
            {
                return _PRECOSEMCOMISSAO;
            }
            set
            {
                this.ReportPropertyChanging("PRECOSEMCOMISSAO");
                this._PRECOSEMCOMISSAO = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PRECOSEMCOMISSAO");
            }
        }
        private global::System.Decimal _PRECOSEMCOMISSAO;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Decimal> PRECOUNITARIO
        {
            get
            {
                return _PRECOUNITARIO;
            }
            set
            {
                this.ReportPropertyChanging("PRECOUNITARIO");
                this._PRECOUNITARIO = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PRECOUNITARIO");
            }
        }
        private global::System.Nullable<global::System.Decimal> _PRECOUNITARIO;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String UNIDADE
        {
            get
            {
                return _UNIDADE;
            }
            set
            {
                this.ReportPropertyChanging("UNIDADE");
                this._UNIDADE = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("UNIDADE");
            }
        }
        private global::System.String _UNIDADE;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean ATIVO
        {
            get
            {
                return _ATIVO;
            }
            set
            {
                this.ReportPropertyChanging("ATIVO");
                this._ATIVO = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ATIVO");
            }
        }
        private global::System.Boolean _ATIVO;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String FOTO
        {
            get
            {
                return _FOTO;
            }
            set
            {
                this.ReportPropertyChanging("FOTO");
                this._FOTO = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("FOTO");
            }
        }
        private global::System.String _FOTO;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ComercioModel", "FK_PRODUTOS_SUBCATEGORIA", "SUBCATEGORIA")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public SUBCATEGORIA SUBCATEGORIA
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SUBCATEGORIA>("ComercioModel.FK_PRODUTOS_SUBCATEGORIA", "SUBCATEGORIA").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SUBCATEGORIA>("ComercioModel.FK_PRODUTOS_SUBCATEGORIA", "SUBCATEGORIA").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<SUBCATEGORIA> SUBCATEGORIAReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SUBCATEGORIA>("ComercioModel.FK_PRODUTOS_SUBCATEGORIA", "SUBCATEGORIA");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SUBCATEGORIA>("ComercioModel.FK_PRODUTOS_SUBCATEGORIA", "SUBCATEGORIA", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ComercioModel", Name="SUBCATEGORIA")]
    public class SUBCATEGORIA : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new SUBCATEGORIA object.
        /// </summary>
        /// <param name="sUBCATEGORIAID">Initial value of the SUBCATEGORIAID property.</param>
        /// <param name="nOME">Initial value of the NOME property.</param>
        public static SUBCATEGORIA CreateSUBCATEGORIA(global::System.Int32 sUBCATEGORIAID, global::System.String nOME)
        {
            SUBCATEGORIA sUBCATEGORIA = new SUBCATEGORIA();
            sUBCATEGORIA.SUBCATEGORIAID = sUBCATEGORIAID;
            sUBCATEGORIA.NOME = nOME;
            return sUBCATEGORIA;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 SUBCATEGORIAID
        {
            get
            {
                return _SUBCATEGORIAID;
            }
            set
            {
                this.ReportPropertyChanging("SUBCATEGORIAID");
                this._SUBCATEGORIAID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SUBCATEGORIAID");
            }
        }
        private global::System.Int32 _SUBCATEGORIAID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String NOME
        {
            get
            {
                return _NOME;
            }
            set
            {
                this.ReportPropertyChanging("NOME");
                this._NOME = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("NOME");
            }
        }
        private global::System.String _NOME;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ComercioModel", "FK_SUBCATEGORIA_Categoria", "Categoria")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Categoria Categoria
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Categoria>("ComercioModel.FK_SUBCATEGORIA_Categoria", "Categoria").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Categoria>("ComercioModel.FK_SUBCATEGORIA_Categoria", "Categoria").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Categoria> CategoriaReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Categoria>("ComercioModel.FK_SUBCATEGORIA_Categoria", "Categoria");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Categoria>("ComercioModel.FK_SUBCATEGORIA_Categoria", "Categoria", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ComercioModel", "FK_PRODUTOS_SUBCATEGORIA", "PRODUTOS")]
        public global::System.Data.Objects.DataClasses.EntityCollection<PRODUTOS> PRODUTOS
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PRODUTOS>("ComercioModel.FK_PRODUTOS_SUBCATEGORIA", "PRODUTOS");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PRODUTOS>("ComercioModel.FK_PRODUTOS_SUBCATEGORIA", "PRODUTOS", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ComercioModel", Name="sysdiagrams")]
    public class sysdiagrams : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new sysdiagrams object.
        /// </summary>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="principal_id">Initial value of the principal_id property.</param>
        /// <param name="diagram_id">Initial value of the diagram_id property.</param>
        public static sysdiagrams Createsysdiagrams(global::System.String name, global::System.Int32 principal_id, global::System.Int32 diagram_id)
        {
            sysdiagrams sysdiagrams = new sysdiagrams();
            sysdiagrams.name = name;
            sysdiagrams.principal_id = principal_id;
            sysdiagrams.diagram_id = diagram_id;
            return sysdiagrams;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String name
        {
            get
            {
                return _name;
            }
            set
            {
                this.ReportPropertyChanging("name");
                this._name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("name");
            }
        }
        private global::System.String _name;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 principal_id
        {
            get
            {
                return _principal_id;
            }
            set
            {
                this.ReportPropertyChanging("principal_id");
                this._principal_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("principal_id");
            }
        }
        private global::System.Int32 _principal_id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 diagram_id
        {
            get
            {
                return _diagram_id;
            }
            set
            {
                this.ReportPropertyChanging("diagram_id");
                this._diagram_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("diagram_id");
            }
        }
        private global::System.Int32 _diagram_id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> version
        {
            get
            {
                return _version;
            }
            set
            {
                this.ReportPropertyChanging("version");
                this._version = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("version");
            }
        }
        private global::System.Nullable<global::System.Int32> _version;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] definition
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_definition);
            }
            set
            {
                this.ReportPropertyChanging("definition");
                this._definition = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("definition");
            }
        }
        private byte[] _definition;

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ComercioModel", Name="Usuario")]
    public class Usuario : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Usuario object.
        /// </summary>
        /// <param name="pessoaID">Initial value of the PessoaID property.</param>
        /// <param name="nome">Initial value of the Nome property.</param>
        /// <param name="login">Initial value of the Login property.</param>
        /// <param name="senha">Initial value of the Senha property.</param>
        /// <param name="ativo">Initial value of the Ativo property.</param>
        public static Usuario CreateUsuario(global::System.Int32 pessoaID, global::System.String nome, global::System.String login, global::System.String senha, global::System.Boolean ativo)
        {
            Usuario usuario = new Usuario();
            usuario.PessoaID = pessoaID;
            usuario.Nome = nome;
            usuario.Login = login;
            usuario.Senha = senha;
            usuario.Ativo = ativo;
            return usuario;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 PessoaID
        {
            get
            {
                return _PessoaID;
            }
            set
            {
                this.ReportPropertyChanging("PessoaID");
                this._PessoaID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PessoaID");
            }
        }
        private global::System.Int32 _PessoaID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Nome
        {
            get
            {
                return _Nome;
            }
            set
            {
                this.ReportPropertyChanging("Nome");
                this._Nome = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Nome");
            }
        }
        private global::System.String _Nome;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Login
        {
            get
            {
                return _Login;
            }
            set
            {
                this.ReportPropertyChanging("Login");
                this._Login = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Login");
            }
        }
        private global::System.String _Login;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Senha
        {
            get
            {
                return _Senha;
            }
            set
            {
                this.ReportPropertyChanging("Senha");
                this._Senha = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Senha");
            }
        }
        private global::System.String _Senha;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean Ativo
        {
            get
            {
                return _Ativo;
            }
            set
            {
                this.ReportPropertyChanging("Ativo");
                this._Ativo = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Ativo");
            }
        }
        private global::System.Boolean _Ativo;

        #endregion
    }

    #endregion

}
