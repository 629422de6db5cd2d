namespace EntPerson.Cxxm.BLL {
    /// <summary>
    /// SQL 文本辅助方法
    /// </summary>
    internal static class SqlText {
        /// <summary>
        /// 转义字符串常量中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>转义后的值</returns>
        internal static string Escape(string value) {
            // Null comes back as null, which string concatenation treats as empty. Otherwise each
            // ' is doubled: a'b becomes a''b.
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }
    }
}
