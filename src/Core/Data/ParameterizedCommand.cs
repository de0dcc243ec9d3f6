using Core.Extensions;
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Core.Data
{
	/// <summary>Parameterized SQL command to be reused with a database connection.</summary>
	/// <typeparam name="TTable">Table name of the operation.</typeparam>
	/// <typeparam name="TField">Field name of the parameterized command.</typeparam>
	public class ParameterizedCommand<TTable, TField> : Patterns.DisposableObject
	{
		/// <summary>Create an <see cref="IDbCommand"/> with the specified arguments.</summary>
		/// <param name="connection">The database connection to associate the command.</param>
		/// <param name="sqlFormat">SQL format string applied to the <paramref name="table"/> and <paramref name="fieldNames"/>.</param>
		/// <param name="table">Table name of the operation.</param>
		/// <param name="fieldNames">Parameterized field names of the operation using the format <c>$FieldName</c>.</param>
		public ParameterizedCommand(IDbConnection connection, string sqlFormat, TTable table, TField[] fieldNames)
		{
			Command = connection.CreateCommand();
			// The format receives the table as {0} and the parameter list as {1}.
			Command.CommandText = string.Format(
				sqlFormat, table,
				fieldNames.ToDatabaseParameters());

			// Add the parameters, use ?=$FieldName field parameters
			fieldNames.Enum((field) =>
			{
				var p = Command.CreateParameter();
				// The name uses the same "$" prefix that SetValue looks up. A null field becomes
				// just "$".
				p.ParameterName = "$" + field?.ToString();
				Command.Parameters.Add(p);
			});
		}

		/// <summary>Clears the existing command parameter values.</summary>
		/// <remarks>This method is useful when reusing the <see cref="Command"/>.</remarks>
		public void ClearValues()
		{
			// Resetting to DBNull keeps values from the previous execution out of the next one.
			Command.Parameters.Enum((p) => 
				((IDataParameter)p).Value = DBNull.Value);
		}

		/// <summary>Gets the command created from the constructor.</summary>
		public IDbCommand Command { get; private set; }

		protected override void OnDisposing()
		{
			Command.Dispose();
			Command = null!;
		}

		/// <summary>Sets the value of the specified <paramref name="field"/>'s value.</summary>
		/// <param name="field">Parameter name to set its respective value.</param>
		/// <param name="value">Value to assign to the command's <paramref name="field"/>.</param>
		/// <remarks>If <paramref name="value"/> is a <see cref="string"/> that is just whitespace or
		/// empty, it will be converted to <see cref="DBNull.Value"/>.</remarks>
		public void SetValue(TField field, object? value)
		{
			// Convert empty strings to null here and let them fail validation if required
			if (value is string s && string.IsNullOrWhiteSpace(s))
				value = DBNull.Value;

			((IDataParameter)Command.Parameters["$" + field?.ToString()]).Value
				= value ?? DBNull.Value;
		}
	}
}
