namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 用户信息
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class UserInfo : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserInfo" /> class.
        /// </summary>
        public UserInfo()
        {
            // All strings start empty rather than null, so Identity works on a fresh instance.
            this.UserName = string.Empty;
            this.Signature = string.Empty;
            this.Password = string.Empty;
            this.Role = UserRole.Normal;
            this.Comments = string.Empty;
            this.Guest = false;
        }        

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInfo" /> class.
        /// </summary>
        /// <param name="src">源角色</param>
        public UserInfo(UserInfo src)
        {
            // Copies without the checks of the full constructor, so an empty or null UserName is
            // copied as it is.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.UserName = src.UserName;
            this.Signature = src.Signature;
            this.Password = src.Password;
            this.Role = src.Role;
            this.Comments = src.Comments;
            this.Guest = src.Guest;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInfo" /> class.
        /// </summary>
        /// <param name="srcRole">角色</param>
        /// <param name="srcUserName">用户名</param>
        /// <param name="srcPassword">口令</param>
        /// <param name="srcSignature">签名</param>
        /// <param name="srcComments">备注</param>
        /// <param name="srcGuest">是否是Guest</param>
        public UserInfo(UserRole srcRole, string srcUserName, string srcPassword, string srcSignature, string srcComments, bool srcGuest)
        {
            // The user name must be non-empty, and an empty string also raises
            // ArgumentNullException. The other strings may be empty but not null.
            if (string.IsNullOrEmpty(srcUserName))
            {
                throw new ArgumentNullException("srcUserName");
            }

            if (srcPassword == null)
            {
                throw new ArgumentNullException("srcPassword");
            }

            if (srcSignature == null)
            {
                throw new ArgumentNullException("srcSignature");
            }

            if (srcComments == null)
            {
                throw new ArgumentNullException("srcComments");
            }

            this.Role = srcRole;
            this.UserName = srcUserName;
            this.Password = srcPassword;
            this.Signature = srcSignature;
            this.Comments = srcComments;
            this.Guest = srcGuest;
        }

        /// <summary>
        /// 获取Identity
        /// </summary>
        /// <returns>Identity</returns>
        public string Identity
        {
            get
            {
                // Lower-cased with the current culture, so "Admin" and "ADMIN" give the same
                // identity "admin". A null UserName makes this throw.
                return this.UserName.ToLower();
            }

            // Any value set is discarded. Identity always follows UserName and, having no
            // DataMember, is not serialized.
            set
            { 
            }
        }

        /// <summary>
        /// 获取或设置角色
        /// </summary>
        /// <returns>角色</returns>
        [DataMember]
        public UserRole Role { get; set; }

        /// <summary>
        /// 获取或设置用户名
        /// </summary>
        /// <returns>用户名</returns>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// 获取或设置密码
        /// </summary>
        /// <returns>密码</returns>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// 获取或设置签名
        /// </summary>
        /// <returns>签名</returns>
        [DataMember]
        public string Signature { get; set; }

        /// <summary>
        /// 获取或设置备注
        /// </summary>
        /// <returns>备注</returns>
        [DataMember]
        public string Comments { get; set; }

        /// <summary>
        /// 获取或设置是否是Guest
        /// </summary>
        /// <returns>是否是Guest</returns>
        [DataMember]
        public bool Guest { get; set; }

        /// <summary>
        /// 复制一个角色对象
        /// </summary>
        /// <returns>角色对象</returns>
        public object Clone()
        {
            return new UserInfo(this);
        }
    }
}
