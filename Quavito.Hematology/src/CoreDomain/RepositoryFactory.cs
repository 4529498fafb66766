/*
 * Builds the repositories once and hands them out by the full name of an interface type.
 * InitFactory reads the ExamUnitCacheSize setting and creates this assembly's ExamUnitRepository
 * by reflection, passing it the connection string and that capacity. It stores the repository
 * under the full name of IExamUnit. GetRepository needs InitFactory to have run first.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Quavito.Hematology.Logger;
using Quavito.Hematology.DataBaseService;

namespace Quavito.Hematology.CoreDomain
{
    /// <summary>
    /// Repository的简单工厂类
    /// 什么是简单工厂？
    /// 1）、定义
    /// 定义一个类，它对实现同接口的类进行实例化。这样, 
    /// 要创建的实例，只需向简单工厂传递必要的参数， 就会返回实现同接口的实例。
    /// 2）、一般的工厂类中一般采用静态方法，称为静态工厂。
    ///     使用静态工厂的好处：
    ///     1、不要求消费者类拥有生成类实例->即不需要一个factory的实例，方法调用直接为RepositoryFactory.getRepository
    ///     2、一个方法调用更加简便
    /// </summary>
    public class RepositoryFactory
    {
        /// <summary>
        /// 一个Repository集合，它的静态特性使它包含全部的（Repository : CommonType，CoreDomain）数据
        /// </summary>
        private static Dictionary<string, object> reps;
                    
        /// <summary>
        /// 工厂初始化
        /// </summary>
        public static void InitFactory()
        {
            // Later calls return at once, so the repository is created only once.
            if (reps != null) { return; }
            try
            {
                reps = new Dictionary<string, object>();
                Assembly asm = Assembly.GetExecutingAssembly();
                string comCacheSize = System.Configuration.ConfigurationManager.AppSettings["ExamUnitCacheSize"];
                // A missing setting makes int.Parse throw ArgumentNullException and a non-numeric
                // one throws FormatException. Both are logged and rethrown below.
                int dictionaryCacheCapacity = int.Parse(comCacheSize, System.Globalization.CultureInfo.InvariantCulture);
                Type typeExamUnitRepository = asm.GetType("Quavito.Hematology.Repository.ExamUnitRepository");
                object repExamUnit = Activator.CreateInstance(typeExamUnitRepository, DataAccess.ConnStr, dictionaryCacheCapacity);
                reps.Add("Quavito.Hematology.CoreDomain.IExamUnit", repExamUnit);
            }
            catch (Exception exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                throw;
            }
            finally
            {
                // Runs on failure too, so the trace shows the dictionary's state either way.
                GenericLogger<TraceLogger>.RecordInfo("RepositoryFactory.InitFactory:finished. reps is {0}.", reps);
            }
        }

        /// <summary>
        /// 提供操作领域对象的方式
        /// </summary>
        /// <param name="type">泛型T对应的类型</param>
        /// <returns>具体类型的业务接口实现的仓储接口对象</returns>
        public static T GetRepository<T>(Type type) where T: class
        {
            if (null == type) { return null; }
            String name = type.FullName;
            // If InitFactory has not run, reps is still null and this lookup throws
            // NullReferenceException.
            if (!reps.ContainsKey(name))
            {
                return null;
            }
            // as T gives null when the stored object does not implement T, so an unknown type and
            // a mismatched T both yield null.
            return reps[name] as T;
        }
    }
}
