/*
 * Marks a field with a function code, a domain mask, whether the function may grant rights, an
 * optional string id and the roles allowed to use it. LimitBase.AddFunc(Type) reads these
 * attributes from a type's public fields and turns each one into a row of its limit table. The
 * role set comes from one of two sources: an explicit UserRole array that is copied into a private
 * list, or an Owner value that GetAccessByOwner expands into a fixed role list. All values are set
 * in the constructor, and the properties only read them back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Quavito.Hematology.Authorization
{
    /// <summary>
    /// 功能状态集合的特性标记。
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class AuthAttribute : Attribute
    {
        /// <summary>
        /// 此特性所指示的功能码。
        /// </summary>
        private int code;
        /// <summary>
        /// 是否有访问授权的权利。
        /// </summary>
        private bool canauth;
        /// <summary>
        /// 访问级别的集合。
        /// </summary>
        private List<UserRole> access;
        /// <summary>
        /// 此功能的使用领域，默认为Dmu领域。
        /// </summary>
        private Domain style = Domain.Dmu;
        /// <summary>
        /// 此功能的字符串标识。
        /// </summary>
        private string strId = string.Empty;
        /// <summary>
        /// 构造访问限制。
        /// </summary>
        /// <param name="code">访问编码。</param>
        /// <param name="domains">访问的使用领域</param>
        /// <param name="canAuth">能否对其它人授权</param>
        /// <param name="owers">功能的拥有者。</param>
        /// <param name="strId">额外信息2。</param>
        public AuthAttribute(int code, Domain domains, bool canAuth,
            Owner owers, string strId)
        {
            this.code = code;
            // strId is stored exactly as passed, so passing null replaces the empty-string
            // initializer with null.
            this.strId = strId;
            this.style = domains;
            this.canauth = canAuth;
            // The Owner value is expanded here, so the attribute keeps only the resulting role
            // list and not the Owner itself. An Owner outside the declared members gives an empty
            // list.
            this.access = GetAccessByOwner(owers);
        }
        /// <summary>
        /// 构造访问限制。
        /// </summary>
        /// <param name="code">访问编码</param>
        /// <param name="domains">访问的使用领域</param>
        /// <param name="canAuth">能否对其它人授权</param>
        /// <param name="access">此功能可对谁授权。</param>
        /// <param name="strId">额外信息2。</param>
        /// <exception cref="System.ArgumentNullException">如果access为null则抛出此异常。</exception>
        public AuthAttribute(int code, Domain domains, bool canAuth,
            UserRole[] access, string strId)
        {
            if (access == null)
            {
                throw new ArgumentNullException("access");
            }
            this.code = code;
            this.strId = strId;
            this.style = domains;
            this.canauth = canAuth;
            // The array's elements are copied into a new list, so later changes to the caller's
            // array do not change this attribute's roles. Duplicate roles in the array are kept.
            this.access = new List<UserRole>();
            this.access.AddRange(access);
        }
        /// <summary>
        /// 访问编码。
        /// </summary>
        public int Code
        {
            get
            {
                return code;
            }
        }
        /// <summary>
        /// 代表权限字符，零或一个字符。
        /// </summary>
        public string StrId
        {
            get
            {
                return strId;
            }
        }
        /// <summary>
        /// 访问的使用领域。
        /// </summary>
        public Domain Domains
        {
            get
            {
                return style;
            }
        }
        /// <summary>
        /// 能否对其它人授权。
        /// </summary>
        public bool CanAuth
        {
            get
            {
                return canauth;
            }
        }
        /// <summary>
        /// 对那些角色的组织者授权。如果为null表示没授予任何人授权。
        /// </summary>
        public ReadOnlyCollection<UserRole> Access
        {
            get
            {
                // Both constructors assign the list, so callers get a non-null collection, though
                // it may be empty.
                if (null == access)
                {
                    return null;
                }
                // AsReadOnly wraps the internal list rather than copying it, so callers can
                // enumerate the roles but cannot add or remove them.
                return access.AsReadOnly();
            }
        }
        /// <summary>
        /// 取得指定功能的授权组织者集合。
        /// </summary>
        /// <param name="owner">指定的功能拥有者。</param>
        /// <returns></returns>
        private static List<UserRole> GetAccessByOwner(Owner owner)
        {
            // Each Above owner maps to its own role plus every role with a larger UserRole value.
            // For example, ServiceAbove gives Service (2), Product (3) and Develop (4).
            // AdminService is the only non-contiguous set and gives just Admin and Service.
            List<UserRole> access = new List<UserRole>();
            switch (owner)
            {
                case Owner.NormalAbove:
                    access.AddRange(new UserRole[]
                    {
                        UserRole.Normal,
                        UserRole.Admin,
                        UserRole.Service,
                        UserRole.Product,
                        UserRole.Develop,
                    });
                    break;
                case Owner.AdminAbove:
                    access.AddRange(new UserRole[]
                    {
                        UserRole.Admin,
                        UserRole.Service,
                        UserRole.Product,
                        UserRole.Develop,
                    });
                    break;
                case Owner.ServiceAbove:
                    access.AddRange(new UserRole[]
                    {
                        UserRole.Service,
                        UserRole.Product,
                        UserRole.Develop,
                    });
                    break;
                case Owner.ProductAbove:
                    access.AddRange(new UserRole[]
                    {
                        UserRole.Product,
                        UserRole.Develop,
                    });
                    break;
                case Owner.DevelpAbove:
                    access.Add(UserRole.Develop);
                    break;
                case Owner.AdminService:
                    access.AddRange(new UserRole[]
                    {
                        UserRole.Admin,
                        UserRole.Service,
                    });
                    break;
                // An undefined Owner leaves the list empty. LimitBase's IEnumerable overload of
                // AddFunc then skips it, so no row is added for that function.
                default:
                    break;
            }
            return access;
        }
    }
}
