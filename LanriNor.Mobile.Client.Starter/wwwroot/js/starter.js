window.downloadFromStream = async (fileName, streamRef) => {
    const url = URL.createObjectURL(new Blob([await streamRef.arrayBuffer()]));
    const a = document.createElement('a');
    a.href = url;
    a.download = fileName;
    a.click();
    URL.revokeObjectURL(url);
};
window.fileLogViewer = { scrollToBottom: el => { if (el) el.scrollTop = el.scrollHeight; } };
