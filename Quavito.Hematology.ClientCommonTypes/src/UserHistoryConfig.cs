/*
 * Keeps the list of user names remembered for login, most recent first. The list is stored as one
 * array-style node under the key CustomersUsers, with one child node per name. The constructor
 * loads the saved list through ConfigKeeper. AddUser, DeleteUser and GetUsers lock on the instance
 * while they read or replace the list. Each of them logs a non-critical exception and returns a
 * fallback instead of throwing. AddUser never adds a name listed in IgnoreUsers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.ClientCommonTypes
{
    /// <summary>
    /// Describle the history user config, 这个用来在登陆框中判断是否应该创建一个新用户
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:验证公共方法的参数", Justification = "<挂起>")]
    public class UserHistoryConfig :
        BaseConfigDataWithFile
    {
        /// <summary>
        /// GetUsers returns this name and records it when the list is empty, and returns it alone
        /// when it fails.
        /// </summary>
        private const string DefaultUser = "admin";
        public const string ConfigTemplateName = "UserHistoryConfig";

        public UserHistoryConfig()
            : base(UserHistoryConfig.ConfigTemplateName, ConfigKeepFileWords.UserHistoryConfigFileName)
        {
            // get the actual data
            ConfigKeeper.GetConfigData(this.ConfigFileType, this);
        }

        private static string[] fieldmap = { "CustomersUsers" };

        /// <summary>
        /// 存储除了内部测试用户rd和service，其它的用户
        /// </summary>
        private List<string> customersUsers = new List<string>();

        /// <summary>
        /// 这些用户需要被忽略,即不写入到配置文件
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1825:避免使用零长度数组", Justification = "<挂起>")]
        private List<string> IgnoreUsers = new List<string>() { "rd", "service" };

        /// <summary>
        /// 将所有的用户存储到xml文件中
        /// </summary>
        /// <returns>行如下面的格式:
        /// <users>
        ///   <user name="admin" />
        /// </users>
        /// </returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // 创建笛卡尔乘积数组节点的描述节点
            storeObject[fieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);

            // 将每一条历史用户类转化为configNode对象
            foreach( string user in this.customersUsers)
            {
                // Children are added in list order, so the file keeps the most-recent-first order
                // that AddUser produces.
                storeObject[fieldmap[0]].ArrayNode.Add(new ConfigNode(user));
            }

            return storeObject;
        }

        /// <summary>
        /// Clearing the list first makes loading replace rather than merge, so loading twice does
        /// not duplicate names, and the file's order becomes the order in memory.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            // clear the previous users
            customersUsers.Clear();

            // 将每一个对象加入用户历史对象中
            foreach (ConfigNode node in storeObject[fieldmap[0]].ArrayNode)
            {
                // 因为不敢保证历史记录的容量有多大，所以配置文件不宜放在注册表中,所有还是放在xml中                 
                customersUsers.Add(node.ValueNode);
            }

            return true;
        }

        /// <summary>
        /// 获取当前的所有系统用户
        /// </summary>
        public List<string> GetUsers()
        {
            List<string> retUsers = new List<string>();
            try
            {
                lock (this)
                {
                    // On an empty list the default user is both returned and added to the stored
                    // list, so a later ToStoreObject writes it out.
                    if (customersUsers.Count <= 0)
                    {
                        // 初始情况下使用的默认负责人,即系统的管理员负责人
                        retUsers.Add(DefaultUser);

                        customersUsers.Add(DefaultUser);
                    }
                    else
                    {
                        // Callers receive a copy, so changing the returned list does not alter the
                        // stored one.
                        retUsers.AddRange(this.customersUsers);
                    }
                }
                return retUsers;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Exceptions that ExceptionHelper classes as critical are rethrown after logging,
                // and any other exception falls back to the default user.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return new List<string> { DefaultUser };
            }
        }

        /// <summary>
        /// 增加一条新的使用历史用户，如果这个用户已经存在，则将其设为重新排序至队首
        /// </summary>
        /// <param name="name">用户名称</param>
        public bool AddUser(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return false;
            }
            try
            {
                lock (this)
                {
                    // The ignore check lowercases the name, so "RD" or "Service" are skipped as
                    // well and still reported as success.
                    if( this.IgnoreUsers.Contains(name.ToLower()) )
                    {
                        return true;
                    }
                    // Example: with [b, a, c], AddUser("a") yields [a, b, c]. Except also drops
                    // repeated entries from the rest of the list. The name is matched
                    // case-sensitively, so "A" would sit beside "a". The list is replaced with a
                    // new instance rather than edited in place.
                    this.customersUsers = new List<string>() { name }.Concat(this.customersUsers.Except(new List<string>() { name })).ToList();
                }
                return true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }

        /// <summary>
        /// 删除一条使用的用户历史记录
        /// </summary>
        /// <param name="name">用户名称</param>
        public bool DeleteUser(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return false;
            }

            try
            {
                lock (this)
                {
                    // A name that is absent counts as success. Matching here is case-sensitive,
                    // unlike the ignore check in AddUser.
                    if (!this.customersUsers.Contains(name))
                    {
                        return true;
                    }
                    return this.customersUsers.Remove(name);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }
    }
}
