// Stand-in for the Simple MAPI bridge to the Windows mail client: each mail is written as one new file in the folder outbox under the system temp folder.
using System;
using System.Collections;
using System.IO;

public class MAPI
{
	private ArrayList m_recipients = new ArrayList();

	public void AddRecipientTo(string email)
	{
		m_recipients.Add(email);
	}

	public void SendMailDirect(string subject, string body)
	{
		string outbox = Path.Combine(Path.GetTempPath(), "outbox");
		Directory.CreateDirectory(outbox);
		string[] to = (string[]) m_recipients.ToArray(typeof(string));
		File.WriteAllText(Path.Combine(outbox, Guid.NewGuid().ToString() + ".eml"),
			"To: " + string.Join("; ", to) + "\r\nSubject: " + subject + "\r\n\r\n" + body);
	}
}
