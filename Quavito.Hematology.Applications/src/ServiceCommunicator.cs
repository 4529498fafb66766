using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 分析仪通道及协议类型的返回类型.
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public class AnalyzerSetInfo
    {
        /// <summary>
        /// 定义通道名称.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// 定义属性列表字符串，以"|分割".
        /// </summary>
        private string support = string.Empty;

        /// <summary>
        /// 定义默认协议名称.
        /// </summary>
        private string defaultProtocol = string.Empty;

        /// <summary>
        /// 返回接收解析协议的分析仪信息.
        /// </summary>
        /// <param name="name">通道名称.</param>
        /// <param name="support">属性列表.</param>
        /// <param name="protocol">协议名称.</param>
        public AnalyzerSetInfo(string name, string support, string protocol)
        {
            // The values are stored as given, and null is accepted. The string.Empty field
            // defaults apply only when a null is not passed in.
            this.name = name;
            this.support = support;
            this.defaultProtocol = protocol;
        }

        /// <summary>
        /// 获取或设置通道名称.
        /// </summary>
        [DataMember]
        public string Name
        {
            // The DataMember wire name is the property name, so renaming this property or changing
            // the DataContract namespace changes the message that clients must match.
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// 获取或设置属性列表.
        /// </summary>
        [DataMember]
        public string Support
        {
            get
            {
                return this.support;
            }

            set
            {
                this.support = value;
            }
        }

        /// <summary>
        /// 获取或设置协议名称.
        /// </summary>
        [DataMember]
        public string DefaultProtocol
        {
            get
            {
                return this.defaultProtocol;
            }

            set
            {
                this.defaultProtocol = value;
            }
        }
    }

    /// <summary>
    /// 协议信息返回类型.
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public class ProtocolInfo
    {
        /// <summary>
        /// 定义协议名称.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// 定义协议版本.
        /// </summary>
        private string version = string.Empty;

        /// <summary>
        /// 定义端口类型.
        /// </summary>
        private int port;

        /// <summary>
        /// 返回协议版本信息.
        /// </summary>
        /// <param name="name">名称.</param>
        /// <param name="version">版本.</param>
        /// <param name="port">端口类型.</param>
        public ProtocolInfo(string name, string version, int port)
        {
            // The values are stored unchecked. Port keeps the int taken from the protocol
            // configuration.
            this.name = name;
            this.version = version;
            this.port = port;
        }

        /// <summary>
        /// 获取或设置协议名称.
        /// </summary>
        [DataMember]
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// 获取或设置协议版本.
        /// </summary>
        [DataMember]
        public string Version
        {
            get
            {
                return this.version;
            }

            set
            {
                this.version = value;
            }
        }

        /// <summary>
        /// 获取或设置协议端口类型.
        /// </summary>
        [DataMember]
        public int Port
        {
            get
            {
                return this.port;
            }

            set
            {
                this.port = value;
            }
        }
    }

    /// <summary>
    /// 分析仪支持的协议配置信息.
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public class AnalyzerProtocolCfgInfo
    {
        /// <summary>
        /// 定义分析仪列表.
        /// </summary>
        private List<AnalyzerSetInfo> analyzers = new List<AnalyzerSetInfo>();

        /// <summary>
        /// 定义协议列表.
        /// </summary>
        private List<ProtocolInfo> protocols = new List<ProtocolInfo>();
        
        /// <summary>
        /// 获取或设置分析仪列表.
        /// </summary>
        [DataMember]
        public List<AnalyzerSetInfo> Analyzers
        {
            // DataContractSerializer does not run constructors or field initializers when it
            // deserializes. On the receiving side, a list missing from the message stays null
            // instead of empty.
            get
            {
                return this.analyzers;
            }

            set
            {
                this.analyzers = value;
            }
        }

        /// <summary>
        /// 获取或设置解析协议名称.
        /// </summary>
        [DataMember]
        public List<ProtocolInfo> Protocols
        {
            get
            {
                return this.protocols;
            }

            set
            {
                this.protocols = value;
            }
        }
    }

    /// <summary>
    /// 添加客户端调用后返回的结果及订阅ID.
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public class AddClientResult
    {
        /// <summary>
        /// 操作结果.
        /// </summary>
        private ClientOperateResult result = ClientOperateResult.InvalidOperation;
        
        /// <summary>
        /// 订阅ID.
        /// </summary>
        private string id = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddClientResult"/> class.
        /// 缺省的构造.
        /// </summary>
        public AddClientResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddClientResult"/> class.      
        /// 初始化.
        /// </summary>
        /// <param name="srcResult">ClientOperateResult.</param>
        /// <param name="srcID">客户端ID.</param>
        /// <exception cref="ArgumentNullException">当参数srcId为null,时抛出异常.</exception>
        public AddClientResult(ClientOperateResult srcResult, string srcID)
        {
            // Null is rejected but an empty id is allowed, because failure results are built with
            // string.Empty.
            if (srcID == null)
            {
                throw new ArgumentNullException("srcID");
            }

            // The InvalidOperation field default applies only to objects built with the
            // parameterless constructor. Deserialized instances take Result from the message.
            this.result = srcResult;
            this.id = srcID;
        }

        /// <summary>
        /// Gets or sets 获取或设置订阅结果标识.
        /// 操作结果.
        /// </summary>
        [DataMember]
        public ClientOperateResult Result
        {
            get
            {
                return this.result;
            }

            set
            {
                this.result = value;
            }
        }

        /// <summary>
        /// Gets or sets 获取或者设置订阅对应ID.
        /// 订阅ID.
        /// </summary>
        [DataMember]
        public string ID
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// 重写ToString()方法.
        /// 重写ToString()方法.
        /// </summary>
        /// <returns>描述字符串.</returns>
        public override string ToString()
        {
            // The text is formatted with the current culture, so the rendering of the enum and id
            // can follow the server's locale.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "AddClientResult(result={0}, id={1})", this.result, this.id);
        }
    }

    ///<summary>
    /// IPLIS7000-242IPLIS历史查询补充完善：
    /// <br>1. 用于返回分析结果样本对象的同时附带图形对象.</br>
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public class AnalyzeGraphDto
    {
        /// <summary>
        /// 分析结果.
        /// </summary>
        private AnalyseInfo analyzeInfo;

        /// <summary>
        /// 图形对象.
        /// </summary>
        private GraphData graph;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzeGraphDto"/> class.
        /// 初始化默认分析结果图形组合类.
        /// </summary>
        public AnalyzeGraphDto()
        {
            // The parameterless constructor gives non-null empty parts when the object is built in
            // code. Deserialization skips this constructor.
            this.analyzeInfo = new AnalyseInfo();
            this.graph = new GraphData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzeGraphDto"/> class.
        /// 初始化分析结果图形组合类.
        /// </summary>
        /// <param name="srcAnalyzeInfo">分析结果源.</param>
        /// <param name="srcGraph">图形结果源.</param>
        public AnalyzeGraphDto(AnalyseInfo srcAnalyzeInfo, GraphData srcGraph)
        {
            // Both parts are stored as passed, and null is accepted for either one.
            this.analyzeInfo = srcAnalyzeInfo;
            this.graph = srcGraph;
        }

        /// <summary>
        /// Gets or sets 获取或设置分析结果.
        /// IPLIS7000-242IPLIS历史查询补充完善：
        /// <br>1. 分析结果.</br>
        /// </summary>
        [DataMember]
        public AnalyseInfo AnalyzeInfo
        {
            get
            {
                return this.analyzeInfo;
            }

            set
            {
                this.analyzeInfo = value;
            }
        }
        
        /// <summary>
        /// Gets or sets 获取或设置图形对象.
        /// IPLIS7000-242IPLIS历史查询补充完善：
        /// <br>1. 图形对象.</br>
        /// </summary>
        [DataMember]
        public GraphData Graph
        {
            get
            {
                return this.graph;
            }

            set
            {
                this.graph = value;
            }
        }
    }
}
